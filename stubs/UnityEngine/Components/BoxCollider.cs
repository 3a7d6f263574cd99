// Stand-in for UnityEngine.BoxCollider: a box of size around center in the transform's local space; exact ray test in local space.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return TransformBox(transform, center, size); }
		}

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			// A box scaled to nothing has no volume to hit (local space would be undefined).
			Vector3 s = transform.lossyScale;
			if (s.x == 0f || s.y == 0f || s.z == 0f)
				return false;
			// The ray parameter t is the same in local space when the local direction is the image of the world direction.
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float tMin = 0f;
			float tMax = maxDistance;
			for (int axis = 0; axis < 3; axis++)
			{
				float min = center[axis] - size[axis] * 0.5f;
				float max = center[axis] + size[axis] * 0.5f;
				if (Mathf.Abs(d[axis]) < 1e-8f)
				{
					if (o[axis] < min || o[axis] > max)
						return false;
					continue;
				}
				float t1 = (min - o[axis]) / d[axis];
				float t2 = (max - o[axis]) / d[axis];
				tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
				if (tMin > tMax)
					return false;
			}
			hitInfo.collider = this;
			hitInfo.distance = tMin;
			return true;
		}
	}
}
