// Stand-in for UnityEngine.Renderer: sorting, materials, world bounds, and OnBecameVisible/OnBecameInvisible when it enters or leaves Camera.main's view.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		public int sortingOrder;
		public string sortingLayerName = "Default";
		bool visible;

		static List<Renderer> visibleRenderers = new List<Renderer>();

		public Renderer()
		{
			// EngineHost.Reset clears the frame events, so every new renderer makes sure the check is hooked (once).
			EngineHost.AfterUpdate -= UpdateVisibility;
			EngineHost.AfterUpdate += UpdateVisibility;
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }

		public Material material
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; }
		}

		/// <summary>Called after the Update callbacks of each frame: a renderer is visible while active and its bounds overlap Camera.main's view.</summary>
		static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			List<Renderer> now = new List<Renderer>();
			if (cam != null)
			{
				Vector3 min = cam.ScreenToWorldPoint(Vector3.zero);
				Vector3 max = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
				foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
				{
					Bounds b = r.bounds;
					if (b.min.x <= max.x && b.max.x >= min.x && b.min.y <= max.y && b.max.y >= min.y)
						now.Add(r);
				}
			}
			foreach (Renderer r in visibleRenderers)
			{
				if (!now.Contains(r))
				{
					r.visible = false;
					if (r != null)
						r.gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
			}
			foreach (Renderer r in now)
			{
				if (!r.visible)
				{
					r.visible = true;
					r.gameObject.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
				}
			}
			visibleRenderers = now;
		}
	}
}
