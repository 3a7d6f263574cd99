// Test support: drives the engine stand-in the way a player would, through its input and frame steps.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		static bool booted;

		/// <summary>The game as the example starts it, once per test process (its statics live as long as the program).</summary>
		public static void Boot ()
		{
			if (booted) return;
			booted = true;
			string data = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "game-tests-" + System.Environment.ProcessId);
			if (System.IO.Directory.Exists (data)) System.IO.Directory.Delete (data, true);
			Host.Boot (data);
		}

		/// <summary>Enters a level as the game does (EgoManager.GotoLevel: its engine scene is empty here) and gives a
		/// fresh "LevelObject" root for the objects that the level scene would hold, with the level's EgoFinger.</summary>
		public static GameObject NewLevel (string level = "E1")
		{
			Boot ();
			GUIControl.CloseAllWindow (false);
			EgoManager.Current.GotoLevel (level);
			for (int i = 0; i < 300 && EgoManager.Current.CurrentLevel != level; i++) Frames ();
			var root = new GameObject ("LevelObject");
			var finger = new GameObject ("Finger");
			finger.transform.parent = root.transform;
			finger.AddComponent<EgoFinger> ().layerMask = -1;
			return root;
		}

		/// <summary>A run of the example in its own process (a restart of the program), with a start option if given: the typed commands, then its output.</summary>
		public static string RunExample (string dataDir, string commands, string option = "")
		{
			var info = new System.Diagnostics.ProcessStartInfo ("dotnet", "\"" + System.IO.Path.Combine (System.AppContext.BaseDirectory, "Example.dll") + "\" \"" + dataDir + "\" " + option) {
				RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
			};
			using (var p = System.Diagnostics.Process.Start (info)) {
				p.StandardInput.Write (commands);
				p.StandardInput.Close ();
				string output = p.StandardOutput.ReadToEnd ();
				p.WaitForExit ();
				return output;
			}
		}

		public static void Frames (int count = 1) { EngineHost.Step (count); }
		public static void Seconds (float seconds) { EngineHost.RunFor (seconds); }

		public static Vector2 ScreenOf (Vector3 world) { return Camera.main.WorldToScreenPoint (world); }
		public static Vector2 ScreenOf (GameObject go) { return ScreenOf (go.transform.position); }

		/// <summary>Finger (mouse button 0) down and up on one point: FingerGestures' down, up, tap and NGUI's press and click.</summary>
		public static void Tap (Vector2 screen) { Host.Tap (screen); }
		public static void Tap (GameObject go) { Tap (ScreenOf (go)); }

		/// <summary>An NGUI click on an object's collider, seen through the event camera that holds its layer.</summary>
		public static void Click (GameObject go) { Host.Click (go); }

		/// <summary>Finger down at one point, moved in steps, released at the other.</summary>
		public static void Drag (Vector2 from, Vector2 to, int steps = Host.DragFrames) { Host.Drag (from, to, steps); }
		public static void DragWorld (Vector3 from, Vector3 to, int steps = 8) { Drag (ScreenOf (from), ScreenOf (to), steps); }
	}
}
