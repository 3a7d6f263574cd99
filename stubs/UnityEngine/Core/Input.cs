// Stand-in for UnityEngine.Input: mouse, keys, virtual buttons and axes that the host sets for the coming frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly bool[] mouse = new bool[3], mouseFrame = new bool[3], mouseFramePrev = new bool[3];
		static readonly HashSet<string> held = new HashSet<string> (), pressedOnce = new HashSet<string> ();
		static HashSet<string> frame = new HashSet<string> (), framePrev = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static Vector3 mousePosition { get; set; }

		// ---- host side ----
		public static void SetMouseButton (int button, bool down) { mouse[button] = down; }
		/// <summary>Holds a key down for the next frame only.</summary>
		public static void PressKey (KeyCode key) { pressedOnce.Add (key.ToString ()); }
		public static void SetButton (string buttonName, bool down) { if (down) held.Add ("button:" + buttonName); else held.Remove ("button:" + buttonName); }
		public static void PressButton (string buttonName) { pressedOnce.Add ("button:" + buttonName); }
		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }

		internal static void Reset ()
		{
			for (int i = 0; i < 3; i++) mouse[i] = mouseFrame[i] = mouseFramePrev[i] = false;
			held.Clear (); pressedOnce.Clear (); frame.Clear (); framePrev.Clear (); axes.Clear ();
			mousePosition = Vector3.zero;
		}
		internal static void BeginFrame ()
		{
			for (int i = 0; i < 3; i++) { mouseFramePrev[i] = mouseFrame[i]; mouseFrame[i] = mouse[i]; }
			framePrev = frame;
			frame = new HashSet<string> (held);
			frame.UnionWith (pressedOnce);
			pressedOnce.Clear ();
		}

		// ---- game side ----
		public static bool GetMouseButton (int button) { return mouseFrame[button]; }
		public static bool GetMouseButtonDown (int button) { return mouseFrame[button] && !mouseFramePrev[button]; }
		public static bool GetMouseButtonUp (int button) { return !mouseFrame[button] && mouseFramePrev[button]; }
		public static bool GetKeyDown (KeyCode key) { return frame.Contains (key.ToString ()) && !framePrev.Contains (key.ToString ()); }
		public static bool GetButton (string buttonName) { return frame.Contains ("button:" + buttonName); }
		public static bool GetButtonDown (string buttonName) { return GetButton (buttonName) && !framePrev.Contains ("button:" + buttonName); }
		/// <summary>
		/// An axis the host never set gives 0 here, where Unity throws for an axis not set up in
		/// the input manager; no smoothing is applied, so GetAxisRaw returns exactly the same value
		/// as GetAxis.
		/// </summary>
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0f; }
		public static float GetAxisRaw (string axisName) { return GetAxis (axisName); }
	}
}
