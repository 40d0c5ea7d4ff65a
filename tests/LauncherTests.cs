/*
 * Starts the launcher in a fresh data folder and checks the captured console output and the files
 * left behind. It expects an analytics session to open and close, and the version check and hot
 * update to run in order.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LauncherTests
{
	[Fact]
	public void StartRunsTheAnalyticsSessionAndTheHotUpdateFromTheCdn()
	{
		string data = Scene.NewFolder();
		Application.persistentDataPath = Path.Combine(data, "persistent");
		Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
		// The value pairs the CDN prefix with a stub folder in the repository, in prefix=folder
		// form.
		Environment.SetEnvironmentVariable("WWW_URL_MAP", "https://cdn.example/=" + Scene.RepoPath("stubs/cdn/"));
		string output = Scene.Output(() =>
		{
			using (Scene scene = new Scene())
			{
				scene.Add<GameLauncher>();
				// Gives up after 500 tries, so a stalled update shows up in the asserts below
				// rather than as a hang.
				for (int i = 0; i < 500 && !File.Exists(ResHotUpdateManager.SD_ROOT + "AssetBundleVersion.txt"); i++)
				{
					Scene.Frames(1);
					System.Threading.Thread.Sleep(10);
				}
				Scene.Frames(1);
			}
		});
		Assert.Contains("[TalkingData] TalkingDataGA.OnStart(", output);
		Assert.Matches("(?s)检测版本.*Launcher: client version checked.*-----start update-------", output);
		Assert.Contains("Launcher: hot update complete", output);
		Assert.True(File.Exists(Path.Combine(data, "persistent/Android/AssetBundles/ui/main.unity3d")));
		Assert.Contains("[TalkingData] TalkingDataGA.OnEnd()", output);
	}
}
