// The host's part of the engine, for the example and the tests alike: registers the game's scenes, boots it,
// and turns typed commands into mouse, finger and key input and frames.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>Frames run after each command, so that what it started shows.</summary>
	public const int SettleFrames = 3;
	/// <summary>Game time the boot may take (logo fades, the logo animation, the login) before commands are read.</summary>
	public const float MaxBootSeconds = 30f;
	/// <summary>Frames over which a drag moves from its start to its end.</summary>
	public const int DragFrames = 10;

	public const string Usage = "commands: click NAME | tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait SECONDS | tester | gui TEXT | screens | quit";

	/// <summary>A fresh world with the game's scenes; loads the first one and runs frames until the main scene shows its first screen after the login.
	/// With testScene, as a tester build: the SDK test scene comes first and shows; its StartGame loads scene 1, the game's own boot.</summary>
	public static void Boot (string persistentDataPath, bool testScene = false)
	{
		UnityEngine.Screen.SetResolution (1920, 1080, true);
		EngineHost.Reset (persistentDataPath);
		if (testScene) Register ("TestScene", LogoScenes.BuildTestScene);
		Register ("Logo_fenvebex", LogoScenes.BuildPublisherLogo);
		Register ("Logo", LogoScenes.BuildStudioLogo);
		Register ("MainScene", MainScene.Build);
		Console.WriteLine ("[host] persistentDataPath: " + Application.persistentDataPath);
		Trace ();
		if (testScene) {
			Application.LoadLevel ("TestScene");
			EngineHost.Step (SettleFrames);
			Console.WriteLine ("[host] tester scene: " + Screens ());
			return;
		}
		Application.LoadLevel ("Logo_fenvebex");
		while (!Booted && Time.time < MaxBootSeconds && !EngineHost.QuitRequested) EngineHost.Step ();
		Console.WriteLine ("[host] booted at " + Time.time.ToString ("0.0", CultureInfo.InvariantCulture) + " s: " + Screens ());
	}

	static void Register (string scene, Action build)
	{
		EngineHost.RegisterScene (scene, () => {
			Console.WriteLine ("[host] " + Time.time.ToString ("0.0", CultureInfo.InvariantCulture) + " s: loading scene " + scene);
			build ();
		});
	}

	/// <summary>Shows the boot chain and the UI flow in the output through the game's public events.</summary>
	static void Trace ()
	{
		EgoManager.On_InitedHandle -= OnInited;
		EgoManager.On_InitedHandle += OnInited;
		ConfigManager.On_LanguageChanged -= OnLanguageChanged;
		ConfigManager.On_LanguageChanged += OnLanguageChanged;
		GUIControl.On_SceneChangeHandle -= OnSceneChange;
		GUIControl.On_SceneChangeHandle += OnSceneChange;
		EgoWindow.On_WindowStateHandle -= OnWindowState;
		EgoWindow.On_WindowStateHandle += OnWindowState;
	}

	static void OnInited ()
	{
		Console.WriteLine ("[host] EgoManager ready: GUIControl and the modules " + string.Join (", ", Array.ConvertAll (EgoManager.Current.extraModules, m => m.GetType ().Name)) + " initialise");
	}

	static void OnLanguageChanged ()
	{
		Console.WriteLine ("[host] ConfigManager: dialog table of " + UserData.CurrentLanguage + " loaded (" + (ConfigManager.LevelList?.Count ?? 0) + " levels, " + (ConfigManager.LanguageList?.Count ?? 0) + " languages)");
	}

	static void OnSceneChange (ScreenName from, ScreenName to) { Console.WriteLine ("[host] UI scene " + from + " -> " + to); }

	static void OnWindowState (ScreenName window, bool shown) { Console.WriteLine ("[host] window " + window + (shown ? " shown" : " closed")); }

	static bool Booted {
		get {
			return EngineHost.LoadedScene == "MainScene" && EgoManager.Current != null
				&& GUIControl.CurrentScene != null && GUIControl.currentScene != ScreenName.Login;
		}
	}

	/// <summary>Runs one typed command and a few frames; false once the game should stop (quit typed or asked by the game).</summary>
	public static bool Run (string command)
	{
		string[] a = command.Trim ().Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return !EngineHost.QuitRequested;
		try {
			switch (a[0].ToLowerInvariant ()) {
			case "click": Click (command.Trim ().Substring (a[0].Length).Trim ()); break;
			case "tap": Tap (new Vector2 (F (a[1]), F (a[2]))); break;
			case "drag": Drag (new Vector2 (F (a[1]), F (a[2])), new Vector2 (F (a[3]), F (a[4]))); break;
			case "key": Key ((KeyCode)Enum.Parse (typeof (KeyCode), a[1], true)); break;
			case "wait": EngineHost.RunFor (F (a[1])); break;
			case "tester": TestGUI.Init (); break;
			case "gui": Gui (command.Trim ().Substring (a[0].Length).Trim ()); break;
			case "screens": Console.WriteLine (Screens ()); break;
			case "quit": return false;
			default: Console.WriteLine ("[host] unknown command '" + a[0] + "'; " + Usage); break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine ("[host] bad command '" + command + "'; " + Usage);
		}
		EngineHost.Step (SettleFrames);
		return !EngineHost.QuitRequested;
	}

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	/// <summary>The UI scene and window, the engine scene and the IMGUI texts drawn in the last frame.</summary>
	public static string Screens ()
	{
		return "scene: " + GUIControl.currentScene + ", window: " + GUIControl.currentWindow + ", engine scene: " + EngineHost.LoadedScene
			+ (GUI.DrawnLabels.Count > 0 ? ", gui: " + string.Join (" | ", GUI.DrawnLabels) : "");
	}

	/// <summary>Presses the IMGUI button or toggle with this text in the next frame, if the last frame drew it.</summary>
	public static void Gui (string text)
	{
		if (GUI.DrawnLabels.Contains (text)) GUI.PressButton (text);
		else Console.WriteLine ("[host] no IMGUI control '" + text + "' drawn");
	}

	/// <summary>NGUI press and click on the named active object: the mouse goes to its collider's centre as its camera sees it.</summary>
	public static bool Click (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go == null) {
			Console.WriteLine ("[host] no active object named '" + name + "'");
			return false;
		}
		Click (go);
		return true;
	}

	public static void Click (GameObject go)
	{
		Collider col = go.GetComponent<Collider> ();
		Collider2D col2D = go.GetComponent<Collider2D> ();
		Vector3 centre = col != null ? col.bounds.center : col2D != null ? col2D.bounds.center : go.transform.position;
		Tap (CameraFor (go).WorldToScreenPoint (centre));
	}

	/// <summary>The NGUI event camera that sees the object's layer, else the main camera.</summary>
	static Camera CameraFor (GameObject go)
	{
		foreach (UICamera ui in Object.FindObjectsOfType<UICamera> ()) {
			Camera cam = ui.GetComponent<Camera> ();
			if (cam != null && (cam.cullingMask & (1 << go.layer)) != 0) return cam;
		}
		return Camera.main;
	}

	/// <summary>The mouse (finger 0) moves to the point, goes down for a frame and up for a frame.</summary>
	public static void Tap (Vector2 pos)
	{
		Input.mousePosition = pos;
		EngineHost.Step ();
		Input.SetMouseButton (0, true);
		EngineHost.Step ();
		Input.SetMouseButton (0, false);
		EngineHost.Step ();
	}

	/// <summary>Down at from, moved to to over DragFrames frames, then up.</summary>
	public static void Drag (Vector2 from, Vector2 to, int frames = DragFrames)
	{
		Input.mousePosition = from;
		EngineHost.Step ();
		Input.SetMouseButton (0, true);
		EngineHost.Step ();
		for (int i = 1; i <= frames; i++) {
			Input.mousePosition = from + (to - from) * ((float)i / frames);
			EngineHost.Step ();
		}
		Input.SetMouseButton (0, false);
		EngineHost.Step ();
	}

	public static void Key (KeyCode key)
	{
		Input.PressKey (key);
		EngineHost.Step ();
	}
}
