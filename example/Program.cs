// Plays the engine's part for the game's start: sets the data folders, creates one GameObject with the
// launcher, steps frames at 30 a second for the seconds given (3 by default), then destroys it.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 3f;
		string data = Path.Combine(Path.GetTempPath(), "GameExample");
		Application.persistentDataPath = Path.Combine(data, "persistent");
		Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");

		GameObject launcher = new GameObject("Launcher");
		launcher.AddComponent<GameLauncher>();
		const float frame = 1f / 30;
		for (float time = 0; time < seconds; time += frame)
		{
			EngineLoop.Step(frame);
			Thread.Sleep(TimeSpan.FromSeconds(frame));
		}
		UnityEngine.Object.Destroy(launcher);
	}
}
