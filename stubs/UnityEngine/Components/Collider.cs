// Stand-in for UnityEngine.Collider (3D): enabled, world bounds and the ray test used by Physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		/// <summary>Enabled, on an active GameObject and not destroyed: only such colliders take part in queries.</summary>
		internal bool IsLive
		{
			get { return this != null && m_Enabled && gameObject.activeInHierarchy; }
		}

		/// <summary>World axis-aligned bounds of a local box (center, size) under the transform.</summary>
		internal static Bounds TransformBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 half = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center - half), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
				b.Encapsulate(t.TransformPoint(center + corner));
			}
			return b;
		}
	}
}
