// Stand-in for UnityEngine.BoxCollider2D: a box of size around offset in the transform's local space.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds
		{
			get { return Collider.TransformBox(transform, offset, new Vector3(size.x, size.y, 0f)); }
		}

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Mathf.Abs(local.x - offset.x) <= size.x * 0.5f && Mathf.Abs(local.y - offset.y) <= size.y * 0.5f;
		}
	}
}
