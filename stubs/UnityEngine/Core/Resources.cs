// Stand-in for UnityEngine.Resources: files under the output's Resources/ folder (.txt as TextAsset, .png as Texture2D or Sprite).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static string Root { get; set; } = Path.Combine (AppContext.BaseDirectory, "Resources");

		public static Object Load (string path, Type type)
		{
			string basePath = Path.Combine (Root, path);
			string png = basePath + ".png", txt = basePath + ".txt", bytes = basePath + ".bytes";
			if (File.Exists (png) && (type == typeof (Object) || type == typeof (Texture2D) || type == typeof (Texture) || type == typeof (Sprite))) {
				// Each call reads the file and builds a new object, whereas Unity returns the
				// already loaded asset when the same path is loaded again.
				var tex = new Texture2D (2, 2);
				tex.LoadImage (File.ReadAllBytes (png));
				tex.name = Path.GetFileName (path);
				if (type == typeof (Sprite)) return Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
				return tex;
			}
			foreach (string file in new[] { txt, bytes })
				if (File.Exists (file) && (type == typeof (Object) || type == typeof (TextAsset)))
					return new TextAsset (File.ReadAllBytes (file)) { name = Path.GetFileName (path) };
			return null;
		}
		public static T[] FindObjectsOfTypeAll<T> () where T : Object { return EngineHost.FindAll (typeof (T)).Cast<T> ().ToArray (); }
	}

	// Stand-in for UnityEngine.TextAsset: a text or binary file loaded through Resources.
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset () : this (new byte[0]) { }
		public TextAsset (byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString (data).TrimStart ('\uFEFF'); } }
	}
}
