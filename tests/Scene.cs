/*
 * Helpers all tests share: a Scene hosting components on one GameObject, frame stepping, console
 * capture and a repository folder lookup. Parallel runs are turned off for the assembly because
 * tests overwrite process-wide state such as Console.Out, Application paths and
 * GameDefine.SERVER_URL.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// One GameObject for a test's components, destroyed at the end; the engine stand-in's frames; and what
// the code under test writes to the console, from .NET or from the native stand-in.
sealed class Scene : IDisposable
{
	public GameObject Root = new GameObject("Test");

	public T Add<T>() where T : MonoBehaviour, new()
	{
		return Root.AddComponent<T>();
	}

	public static void Frames(int count, float deltaTime = 0.1f)
	{
		for (int i = 0; i < count; i++)
		{
			EngineLoop.Step(deltaTime);
		}
	}

	public static string Output(Action action)
	{
		// The previous writer is restored in finally even if action throws, so later tests print
		// normally; an action that throws returns no output.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[DllImport("libc")] static extern int dup(int fd);
	[DllImport("libc")] static extern int dup2(int fd, int fd2);
	[DllImport("libc")] static extern int open(string path, int flags);
	[DllImport("libc")] static extern int close(int fd);

	/// <summary>
	/// Redirects file descriptor 1 itself, which Console.SetOut cannot reach, so writes from native
	/// code go to a temp file; stdout is restored from the saved duplicate before the file is read.
	/// </summary>
	public static string NativeOutput(Action action)
	{
		string path = Path.GetTempFileName();
		int saved = dup(1);
		int file = open(path, 1);
		dup2(file, 1);
		close(file);
		try
		{
			action();
		}
		finally
		{
			dup2(saved, 1);
			close(saved);
		}
		return File.ReadAllText(path);
	}

	public static string RepoPath(string relative)
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		// Climbs from the test binaries toward the root until a folder contains stubs/cdn.
		while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "cdn")))
		{
			dir = dir.Parent;
		}
		return Path.Combine(dir.FullName, relative);
	}

	public static string NewFolder()
	{
		return Directory.CreateTempSubdirectory("game-test").FullName;
	}

	public void Dispose()
	{
		UnityEngine.Object.Destroy(Root);
	}
}
