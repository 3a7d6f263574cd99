// Stand-in for UnityEngine.GUI (IMGUI state): colour and enabled flags, a record of the texts drawn in the last OnGUI pass, and button presses queued by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly List<string> pressQueue = new List<string>();

		public static Color color = Color.white;
		public static bool enabled = true;

		/// <summary>Host side: the texts drawn by Label, Button, Toggle and Window in the current (last) OnGUI pass.</summary>
		public static readonly List<string> DrawnLabels = new List<string>();

		/// <summary>Host side: the next OnGUI pass in which an enabled Button or Toggle with this text is drawn returns true / toggles, once.</summary>
		public static void PressButton(string text)
		{
			pressQueue.Add(text);
		}

		/// <summary>Called by the frame loop before the OnGUI callbacks: starts a new record of drawn texts.</summary>
		public static void BeginFrame()
		{
			DrawnLabels.Clear();
			color = Color.white;
			enabled = true;
		}

		internal static void Draw(string text)
		{
			DrawnLabels.Add(text);
		}

		/// <summary>Records the control's text and takes a queued press for it, if any.</summary>
		internal static bool DrawPressable(string text)
		{
			Draw(text);
			return enabled && pressQueue.Remove(text);
		}
	}
}
