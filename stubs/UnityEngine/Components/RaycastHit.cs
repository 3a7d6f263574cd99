// Stand-in for UnityEngine.RaycastHit: what Physics ray picks report.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}
}
