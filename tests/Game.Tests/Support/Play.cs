// Test support: drives the engine stand-in the way a player would, through its input and frame steps.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		/// <summary>A fresh "LevelObject" root, as a level scene holds its objects, in a world with a main camera
		/// (UICamera for clicks) and an EgoFinger (finger picks on every layer).</summary>
		public static GameObject NewLevel ()
		{
			EngineHost.Reset (System.IO.Path.Combine (System.IO.Path.GetTempPath (), "game-tests"));
			var cam = new GameObject ("Main Camera", typeof (Camera), typeof (UICamera)) { tag = "MainCamera" };
			cam.transform.position = new Vector3 (0, 0, -10);
			cam.GetComponent<Camera> ().orthographicSize = 5.4f;
			new GameObject ("Finger").AddComponent<EgoFinger> ().layerMask = -1;
			return new GameObject ("LevelObject");
		}

		public static void Frames (int count = 1) { EngineHost.Step (count); }
		public static void Seconds (float seconds) { EngineHost.RunFor (seconds); }

		public static Vector2 ScreenOf (Vector3 world) { return Camera.main.WorldToScreenPoint (world); }
		public static Vector2 ScreenOf (GameObject go) { return ScreenOf (go.transform.position); }

		/// <summary>Finger (mouse button 0) down and up on one point: FingerGestures' down, up, tap and NGUI's press and click.</summary>
		public static void Tap (Vector2 screen)
		{
			Input.mousePosition = screen;
			Input.SetMouseButton (0, true);
			Frames ();
			Input.SetMouseButton (0, false);
			Frames (2);
		}
		public static void Tap (GameObject go) { Tap (ScreenOf (go)); }

		/// <summary>An NGUI click on an object, seen through the camera whose culling mask holds its layer.</summary>
		public static void Click (GameObject go)
		{
			Camera cam = Camera.main;
			foreach (UICamera ui in Object.FindObjectsOfType<UICamera> ()) {
				Camera c = ui.GetComponent<Camera> ();
				if ((c.cullingMask & (1 << go.layer)) != 0 && ui.gameObject.activeInHierarchy) { cam = c; break; }
			}
			Tap ((Vector2)cam.WorldToScreenPoint (go.transform.position));
		}

		/// <summary>Finger down at one point, moved in steps, released at the other.</summary>
		public static void Drag (Vector2 from, Vector2 to, int steps = 8)
		{
			Input.mousePosition = from;
			Input.SetMouseButton (0, true);
			Frames ();
			for (int i = 1; i <= steps; i++) {
				Input.mousePosition = Vector2.Lerp (from, to, (float)i / steps);
				Frames ();
			}
			Input.SetMouseButton (0, false);
			Frames (2);
		}
		public static void DragWorld (Vector3 from, Vector3 to, int steps = 8) { Drag (ScreenOf (from), ScreenOf (to), steps); }
	}
}
