// Stand-in for UnityEngine.Gizmos: editor drawing, nothing to draw here.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
