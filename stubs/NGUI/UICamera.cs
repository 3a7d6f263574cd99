// Stand-in for NGUI's UICamera: turns the core's mouse input into NGUI's event messages on the collider under the pointer.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Controller,
	}

	/// <summary>State of one pointer: where it is, what it is over, what it pressed and drags.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public bool dragStarted;
		public bool clickable;
	}

	static public UICamera current;
	static public Camera currentCamera;
	static public ControlScheme currentScheme = ControlScheme.Mouse;
	static public MouseOrTouch currentTouch;
	static public int currentTouchID = -100;
	static public Vector2 lastEventPosition;
	static public GameObject hoveredObject;

	static List<UICamera> list = new List<UICamera>();
	static MouseOrTouch mMouse = new MouseOrTouch();

	public LayerMask eventReceiverMask = -1;
	public bool useMouse = true;
	public bool useTouch = true;
	public float mouseDragThreshold = 4f;
	public float mouseClickThreshold = 10f;

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }

	/// <summary>Enabled UICameras that have a Camera, highest camera depth first.</summary>
	static List<UICamera> Sorted ()
	{
		List<UICamera> sorted = list.FindAll(c => c != null && c.isActiveAndEnabled && c.GetComponent<Camera>() != null);
		sorted.Sort((a, b) => b.GetComponent<Camera>().depth.CompareTo(a.GetComponent<Camera>().depth));
		return sorted;
	}

	void Update ()
	{
		// Only the highest event camera handles input; all of them are searched for the object.
		List<UICamera> sorted = Sorted();
		if (sorted.Count == 0 || sorted[0] != this || (!useMouse && !useTouch)) return;
		current = this;
		ProcessMouse();
		currentTouch = null;
		current = null;
	}

	void ProcessMouse ()
	{
		MouseOrTouch t = mMouse;
		Vector2 pos = Input.mousePosition;
		bool down = Input.GetMouseButtonDown(0);
		bool up = Input.GetMouseButtonUp(0);
		bool held = Input.GetMouseButton(0);

		t.delta = pos - t.pos;
		t.pos = pos;
		t.current = Pick(pos);
		lastEventPosition = pos;
		currentScheme = ControlScheme.Mouse;
		currentTouch = t;
		currentTouchID = -1;

		// Leaving the hovered object (the hover does not follow the mouse while the button is held).
		if ((down || !held) && hoveredObject != null && hoveredObject != t.current)
		{
			Notify(hoveredObject, "OnHover", false);
			hoveredObject = null;
		}

		if (down)
		{
			t.pressed = t.current;
			t.dragged = t.current;
			t.dragStarted = false;
			t.clickable = true;
			t.totalDelta = Vector2.zero;
			Notify(t.pressed, "OnPress", true);
		}
		else if (held && t.pressed != null && (t.delta.sqrMagnitude != 0f || t.current != t.last))
		{
			t.totalDelta += t.delta;
			float mag = t.totalDelta.sqrMagnitude;
			bool justStarted = false;

			// A drag starts past the threshold, or as soon as the pointer leaves the pressed object.
			if (!t.dragStarted && (t.last != t.current || mag > mouseDragThreshold * mouseDragThreshold))
			{
				justStarted = true;
				t.dragStarted = true;
				t.delta = t.totalDelta;
			}

			if (t.dragStarted)
			{
				if (justStarted)
				{
					Notify(t.dragged, "OnDragStart", null);
					Notify(t.current, "OnDragOver", t.dragged);
				}
				else if (t.last != t.current)
				{
					Notify(t.last, "OnDragOut", t.dragged);
					Notify(t.current, "OnDragOver", t.dragged);
				}
				Notify(t.dragged, "OnDrag", t.delta);
				if (mag > mouseClickThreshold * mouseClickThreshold) t.clickable = false;
			}
		}

		if (up && t.pressed != null)
		{
			if (t.dragStarted)
			{
				Notify(t.last, "OnDragOut", t.dragged);
				Notify(t.dragged, "OnDragEnd", null);
			}
			Notify(t.pressed, "OnPress", false);

			hoveredObject = t.current;
			Notify(hoveredObject, "OnHover", true);

			// A click needs the release over the pressed object without a drag past the click threshold.
			if (t.dragged == t.current || (t.clickable && t.totalDelta.sqrMagnitude < mouseDragThreshold * mouseDragThreshold))
			{
				if (t.clickable && t.pressed == t.current) Notify(t.pressed, "OnClick", null);
			}
			else if (t.dragStarted)
			{
				Notify(t.current, "OnDrop", t.dragged);
			}
			t.pressed = null;
			t.dragged = null;
			t.dragStarted = false;
		}

		if (!held && hoveredObject != t.current)
		{
			hoveredObject = t.current;
			Notify(hoveredObject, "OnHover", true);
		}
		t.last = t.current;
	}

	/// <summary>
	/// The object under a screen point: event cameras by depth, 3D colliders (nearest, then the highest
	/// widget depth) before 2D colliders. Sets currentCamera to the camera that found it.
	/// </summary>
	static GameObject Pick (Vector3 pos)
	{
		foreach (UICamera cam in Sorted())
		{
			Camera c = cam.GetComponent<Camera>();
			currentCamera = c;
			Vector3 vp = c.ScreenToViewportPoint(pos);
			if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) continue;
			int mask = c.cullingMask & cam.eventReceiverMask;

			RaycastHit[] hits = Physics.RaycastAll(c.ScreenPointToRay(pos), float.MaxValue, mask);
			if (hits.Length > 0)
			{
				System.Array.Sort(hits, (a, b) =>
				{
					if (Mathf.Abs(a.distance - b.distance) > 0.001f) return a.distance.CompareTo(b.distance);
					return RaycastDepth(b.collider.gameObject).CompareTo(RaycastDepth(a.collider.gameObject));
				});
				return hits[0].collider.gameObject;
			}

			Collider2D[] cols = Physics2D.OverlapPointAll(c.ScreenToWorldPoint(pos), mask);
			if (cols.Length > 0) return cols[0].gameObject;
		}
		return null;
	}

	static int RaycastDepth (GameObject go)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		UIPanel p = go.GetComponentInParent<UIPanel>();
		return (w != null ? w.depth : 0) + (p != null ? p.depth * 1000 : 0);
	}

	static void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
