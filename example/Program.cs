// The start: boots the game on the engine stand-in, then reads typed commands (see Host.Usage) from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>Starts as a tester build: the SDK test scene first.</summary>
	public const string TestSceneOption = "--test-scene";

	public static void Main (string[] args)
	{
		bool testScene = Array.IndexOf (args, TestSceneOption) >= 0;
		string dataPath = Array.Find (args, a => a != TestSceneOption)
			?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".game-data");
		Host.Boot (dataPath, testScene);
		Console.WriteLine ("[host] " + Host.Usage);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			if (!Host.Run (line)) return;
		}
		EngineHost.Step (Host.SettleFrames);
	}
}
