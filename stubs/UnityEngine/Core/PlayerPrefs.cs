// Stand-in for UnityEngine.PlayerPrefs: float values kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, float> values;
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, float> Values
		{
			get {
				if (values == null) Reload ();
				return values;
			}
		}

		internal static void Reload ()
		{
			values = new Dictionary<string, float> ();
			if (!File.Exists (FilePath)) return;
			foreach (string line in File.ReadAllLines (FilePath)) {
				string[] parts = line.Split ('\t');
				if (parts.Length == 2) values[Uri.UnescapeDataString (parts[0])] = float.Parse (parts[1], CultureInfo.InvariantCulture);
			}
		}

		public static void Save ()
		{
			File.WriteAllLines (FilePath, Values.Select (p => Uri.EscapeDataString (p.Key) + "\t" + p.Value.ToString (CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Unlike Unity, which writes prefs to disk on Save or on quit, this stub writes the whole
		/// file on every SetFloat.
		/// </summary>
		public static void SetFloat (string key, float value) { Values[key] = value; Save (); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Values.TryGetValue (key, out float v) ? v : defaultValue; }
	}
}
