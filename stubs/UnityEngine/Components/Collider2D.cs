// Stand-in for UnityEngine.Collider2D: world bounds from the transform, point tests, and OnTriggerEnter2D/OnTriggerExit2D between overlapping colliders each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		static List<KeyValuePair<Collider2D, Collider2D>> touching = new List<KeyValuePair<Collider2D, Collider2D>>();

		public Collider2D()
		{
			// EngineHost.Reset clears the frame events, so every new collider makes sure the check is hooked (once).
			EngineHost.AfterUpdate -= UpdateTriggers;
			EngineHost.AfterUpdate += UpdateTriggers;
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); }
		}

		public virtual bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}

		/// <summary>Enabled, on an active GameObject and not destroyed: only such colliders take part in queries and triggers.</summary>
		internal bool IsLive
		{
			get { return this != null && enabled && gameObject.activeInHierarchy; }
		}

		internal static List<Collider2D> LiveColliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in FindObjectsOfType<Collider2D>())
			{
				if (c.IsLive)
					list.Add(c);
			}
			return list;
		}

		/// <summary>Called after the Update callbacks of each frame: pairs of overlapping colliders (one at least a trigger) get Enter when they begin to touch and Exit when they stop.</summary>
		static void UpdateTriggers()
		{
			List<Collider2D> live = LiveColliders();
			List<KeyValuePair<Collider2D, Collider2D>> now = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i];
					Collider2D b = live[j];
					if ((a.isTrigger || b.isTrigger) && !ReferenceEquals(a.gameObject, b.gameObject) && Overlap2D(a.bounds, b.bounds))
						now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			}
			List<KeyValuePair<Collider2D, Collider2D>> before = touching;
			touching = now;
			foreach (KeyValuePair<Collider2D, Collider2D> pair in before)
			{
				if (!Contains(now, pair))
				{
					Send(pair.Key, "OnTriggerExit2D", pair.Value);
					Send(pair.Value, "OnTriggerExit2D", pair.Key);
				}
			}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in now)
			{
				if (!Contains(before, pair))
				{
					Send(pair.Key, "OnTriggerEnter2D", pair.Value);
					Send(pair.Value, "OnTriggerEnter2D", pair.Key);
				}
			}
		}

		static bool Overlap2D(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}

		static bool Contains(List<KeyValuePair<Collider2D, Collider2D>> pairs, KeyValuePair<Collider2D, Collider2D> pair)
		{
			foreach (KeyValuePair<Collider2D, Collider2D> p in pairs)
			{
				if (ReferenceEquals(p.Key, pair.Key) && ReferenceEquals(p.Value, pair.Value))
					return true;
			}
			return false;
		}

		static void Send(Collider2D to, string message, Collider2D other)
		{
			if (to != null && to.gameObject.activeInHierarchy)
				to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
