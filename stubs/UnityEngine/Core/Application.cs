// Stand-in for UnityEngine.Application: the player's platform and folders, scene loads and quitting.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback (string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".game-data");
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory (dataPath); return dataPath; }
			set { dataPath = value; }
		}
		/// <summary>The real OS unless the host sets another player platform.</summary>
		public static RuntimePlatform platform { get; set; } = OperatingSystem.IsWindows () ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS () ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Stays false even when platform is set to a mobile one, unlike Unity.
		/// </summary>
		public static bool isMobilePlatform { get { return false; } }

		public static void LoadLevel (string name) { EngineHost.LoadScene (name); }
		public static AsyncOperation LoadLevelAsync (string name) { return EngineHost.LoadSceneAsync (name); }
		public static AsyncOperation LoadLevelAsync (int index) { return EngineHost.LoadSceneAsync (EngineHost.SceneName (index)); }
		public static void Quit () { EngineHost.RequestQuit (); }

		public static void CaptureScreenshot (string filename)
		{
			var tex = new Texture2D (Screen.width, Screen.height);
			tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			// Always under persistentDataPath here; Unity on desktop resolves the name against the
			// working folder.
			File.WriteAllBytes (Path.Combine (persistentDataPath, filename), tex.EncodeToPNG ());
		}

		internal static void RaiseLog (string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke (condition, stackTrace, type);
		}
	}
}
