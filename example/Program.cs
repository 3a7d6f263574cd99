// The start: boots the game on the engine stand-in, then reads typed commands (see Host.Usage) from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		string dataPath = args.Length > 0 ? args[0]
			: Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".game-data");
		Host.Boot (dataPath);
		Console.WriteLine ("[host] " + Host.Usage);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			if (!Host.Run (line)) return;
		}
		EngineHost.Step (Host.SettleFrames);
	}
}
