/*
 * Runs the resource hot update against a local copy of a CDN folder. WWW requests for the CDN
 * address are redirected to the copy, and the persistent and streaming folders point into a new
 * folder for each test. Coroutines are driven frame by frame with short sleeps, so downloads that
 * finish on other threads can complete. The tests check what gets downloaded or copied, that a bad
 * name is refused, that the version check asks for project.properties first, and when the sandbox
 * label is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class HotUpdateTests
{
	// A copy of the CDN stand-in, with WWW pointed at it, and a new persistent folder.
	static string NewCdn(string data)
	{
		string cdn = Path.Combine(data, "cdn");
		foreach (string file in Directory.GetFiles(Scene.RepoPath("stubs/cdn"), "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(cdn, Path.GetRelativePath(Scene.RepoPath("stubs/cdn"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		Environment.SetEnvironmentVariable("WWW_URL_MAP", "https://cdn.example/=" + cdn + "/");
		Application.persistentDataPath = Path.Combine(data, "persistent");
		Application.streamingAssetsPath = Path.Combine(data, "streaming");
		// This is the copy's folder holding the Android bundles and their version file.
		return cdn + "/production/Android/AssetBundles/";
	}

	static void Run(ResHotUpdateManager manager, IEnumerator routine)
	{
		bool done = false;
		manager.StartCoroutine(Then(routine, () => done = true));
		// The loop runs at most 500 frames with a 5 ms sleep each. If the routine has not finished
		// by then, Run returns anyway and the asserts that follow fail.
		for (int i = 0; i < 500 && !done; i++)
		{
			System.Threading.Thread.Sleep(5);
			Scene.Frames(1);
		}
	}

	static IEnumerator Then(IEnumerator routine, Action done)
	{
		yield return routine;
		done();
	}

	[Fact]
	public void LaunchDownloadsWhatChangedOnTheCdnAndNothingOutsideItsFolder()
	{
		string data = Scene.NewFolder();
		string cdn = NewCdn(data);
		using (Scene scene = new Scene())
		{
			ResHotUpdateManager manager = scene.Add<ResHotUpdateManager>();
			List<string> progress = new List<string>();
			bool complete = false;
			// The second callback marks completion, and the fourth records each progress report as
			// done/total.
			manager.Init(() => { }, () => complete = true, null, (done, total) => progress.Add(done + "/" + total));
			Run(manager, manager.Launch());
			string bundles = Path.Combine(data, "persistent/Android/AssetBundles/");
			Assert.True(complete);
			Assert.Equal(File.ReadAllText(cdn + "ui/main.unity3d"), File.ReadAllText(bundles + "ui/main.unity3d"));
			Assert.Equal(File.ReadAllText(cdn + "AssetBundleVersion.txt"), File.ReadAllText(bundles + "AssetBundleVersion.txt"));
			Assert.Equal(4, progress.Count);
			// There are four reports, each with a total of 3.
			Assert.All(progress, p => Assert.EndsWith("/3", p));

			File.WriteAllText(cdn + "heroes.unity3d", "hero bundle v2");
			// The version file lists name+hash entries joined by '@'. The heroes hash is changed,
			// and an entry whose name points outside the bundle folder is appended.
			File.WriteAllText(cdn + "AssetBundleVersion.txt", File.ReadAllText(cdn + "AssetBundleVersion.txt").Replace("heroes.unity3d+3c4d", "heroes.unity3d+9999") + "@../x+1");
			File.WriteAllText(cdn + "../x", "outside");
			string output = Scene.Output(() => Run(manager, manager.Launch()));
			Assert.Equal(2, manager.DownloadFileCount);
			Assert.Equal("hero bundle v2", File.ReadAllText(bundles + "heroes.unity3d"));
			// The ../x entry is logged as an invalid name, and no file is written outside the
			// bundle folder.
			Assert.Contains("name:../x,invalid file name", output);
			Assert.False(File.Exists(bundles + "../x"));

			// A bundle the CDN lacks leaves the version file as it was, to be fetched again next time.
			string synced = File.ReadAllText(bundles + "AssetBundleVersion.txt");
			File.WriteAllText(cdn + "AssetBundleVersion.txt", synced.Replace("music.unity3d+1a2b", "music.unity3d+7777"));
			File.Delete(cdn + "music.unity3d");
			Run(manager, manager.Launch());
			Assert.Equal(synced, File.ReadAllText(bundles + "AssetBundleVersion.txt"));

			// With no version file online the update still completes.
			File.Delete(cdn + "AssetBundleVersion.txt");
			// A fresh manager is added and initialised, so completion is checked for it alone.
			ResHotUpdateManager offline = scene.Add<ResHotUpdateManager>();
			complete = false;
			offline.Init(() => { }, () => complete = true, null, (done, total) => { });
			Run(offline, offline.Launch());
			Assert.True(complete);
		}
	}

	[Fact]
	public void CheckClientVersionRequestsTheProjectPropertiesFirst()
	{
		string cdn = NewCdn(Scene.NewFolder());
		// cdn ends in AssetBundles/, so this removes project.properties from the folder above it.
		// The request for it is still logged before the third callback prints checked.
		File.Delete(cdn + "../project.properties");
		using (Scene scene = new Scene())
		{
			ResHotUpdateManager manager = scene.Add<ResHotUpdateManager>();
			manager.Init(null, null, () => Console.WriteLine("checked"), null);
			string output = Scene.Output(() => Run(manager, manager.CheckClientVersion()));
			// (.|\n)* lets the match span lines.
			Assert.Matches("project.properties(.|\n)*checked", output);
		}
	}

	[Fact]
	public void CopyLocalFilesLeavesFilesAlreadyInThePersistentFolder()
	{
		NewCdn(Scene.NewFolder());
		string streaming = Application.streamingAssetsPath + "/Android/AssetBundles/";
		string persistent = Application.persistentDataPath + "/Android/AssetBundles/";
		Directory.CreateDirectory(streaming + "ui");
		Directory.CreateDirectory(persistent);
		File.WriteAllText(streaming + "ui/a.unity3d", "local a");
		File.WriteAllText(streaming + "b.unity3d", "local b");
		File.WriteAllText(persistent + "b.unity3d", "updated b");
		using (Scene scene = new Scene())
		{
			ResHotUpdateManager manager = scene.Add<ResHotUpdateManager>();
			// Entries are name+hash. ui/a is copied into a ui folder the persistent side does not
			// have yet, while b, already there, keeps its updated text.
			Run(manager, manager.CopyLocalFilesToPersistent("ui/a.unity3d+1"));
			Run(manager, manager.CopyLocalFilesToPersistent("b.unity3d+2"));
		}
		Assert.Equal("local a", File.ReadAllText(persistent + "ui/a.unity3d"));
		Assert.Equal("updated b", File.ReadAllText(persistent + "b.unity3d"));
	}

	[Fact]
	public void TheSandboxLabelShowsOnlyOffTheOuterNetwork()
	{
		using (Scene scene = new Scene())
		{
			scene.Add<ResHotUpdateManager>();
			// Each frame clears the labels before OnGUI, so LastFrameLabels holds only that
			// frame's labels.
			Scene.Frames(1);
			Assert.Contains("IP_SANDBOX", GUI.LastFrameLabels);
			GameDefine.IsOuterNetwork = true;
			Scene.Frames(1);
			// The flag is static, so it is reset right after the frame and before the assert. The
			// labels of that frame are already kept.
			GameDefine.IsOuterNetwork = false;
			Assert.DoesNotContain("IP_SANDBOX", GUI.LastFrameLabels);
		}
	}
}
