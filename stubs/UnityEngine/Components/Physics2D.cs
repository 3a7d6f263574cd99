// Stand-in for UnityEngine.Physics2D: point picks against the enabled 2D colliders of active GameObjects, filtered by layer mask, lowest Z first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;

		/// <summary>The colliders that contain the point, sorted by increasing Z as Unity does.</summary>
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Collider2D c in Collider2D.LiveColliders())
			{
				if (((1 << c.gameObject.layer) & layerMask) != 0 && c.OverlapPoint(point))
					hits.Add(c);
			}
			return hits.OrderBy(c => c.transform.position.z).ToArray();
		}

		/// <summary>The collider with the lowest Z that contains the point, or null.</summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			Collider2D[] hits = OverlapPointAll(point, layerMask);
			return hits.Length > 0 ? hits[0] : null;
		}
	}
}
