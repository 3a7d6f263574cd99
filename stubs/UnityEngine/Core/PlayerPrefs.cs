// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get {
				if (values == null) Reload ();
				return values;
			}
		}

		internal static void Reload ()
		{
			values = new Dictionary<string, object> ();
			if (!File.Exists (FilePath)) return;
			foreach (string line in File.ReadAllLines (FilePath)) {
				string[] parts = line.Split ('\t');
				if (parts.Length != 3) continue;
				string key = Uri.UnescapeDataString (parts[1]), raw = Uri.UnescapeDataString (parts[2]);
				if (parts[0] == "i") values[key] = int.Parse (raw, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[key] = float.Parse (raw, CultureInfo.InvariantCulture);
				else values[key] = raw;
			}
		}

		public static void Save ()
		{
			var sb = new StringBuilder ();
			foreach (var pair in Values) {
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string raw = Convert.ToString (pair.Value, CultureInfo.InvariantCulture);
				sb.Append (type).Append ('\t').Append (Uri.EscapeDataString (pair.Key)).Append ('\t').Append (Uri.EscapeDataString (raw)).Append ('\n');
			}
			File.WriteAllText (FilePath, sb.ToString ());
		}

		static void Set (string key, object value) { Values[key] = value; Save (); }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value ?? ""); }
		public static int GetInt (string key, int defaultValue = 0) { return Values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { return Values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return Values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static void DeleteKey (string key) { if (Values.Remove (key)) Save (); }
		public static void DeleteAll () { Values.Clear (); Save (); }
	}
}
