// Stand-in for the Unity engine's core (namespace UnityEngine): objects, components, the frame loop,
// coroutines, time, logging, player prefs, the application's platform and folders, and the device id.
// Only what the game's scripts use, plus the host's part: EngineLoop.Step plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Immediate rather than at the end of the frame: a GameObject takes its components with it.
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (MonoBehaviour mb in go.mComponents.ToArray())
				{
					Destroy(mb);
				}
				return;
			}
			MonoBehaviour behaviour = obj as MonoBehaviour;
			if (behaviour != null && EngineLoop.sLive.Remove(behaviour))
			{
				behaviour.gameObject.mComponents.Remove(behaviour);
				EngineLoop.Call(behaviour, "OnDestroy");
			}
		}
	}

	public class GameObject : Object
	{
		internal List<MonoBehaviour> mComponents = new List<MonoBehaviour>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			mComponents.Add(component);
			EngineLoop.sLive.Add(component);
			EngineLoop.Call(component, "Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	// Declares none of the engine's messages (Awake, Start, Update, OnGUI, OnDestroy): they are found by name.
	public class MonoBehaviour : Component
	{
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Resume();
			if (!coroutine.isDone)
			{
				EngineLoop.sCoroutines.Add(coroutine);
			}
			return coroutine;
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		private Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		private object mWait;
		private float mWaitLeft;
		internal bool isDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			mOwner = owner;
			mStack.Push(routine);
		}

		// Runs until the next yield that waits, running a yielded IEnumerator nested to its end.
		internal void Resume()
		{
			while (mStack.Count > 0)
			{
				IEnumerator top = mStack.Peek();
				try
				{
					if (!top.MoveNext())
					{
						mStack.Pop();
						continue;
					}
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					break;
				}
				IEnumerator nested = top.Current as IEnumerator;
				if (nested != null)
				{
					mStack.Push(nested);
					continue;
				}
				mWait = top.Current;
				WaitForSeconds seconds = mWait as WaitForSeconds;
				mWaitLeft = seconds == null ? 0 : seconds.mSeconds;
				return;
			}
			isDone = true;
		}

		// Called once a frame: null waits one frame, WaitForSeconds frame time, Coroutine and WWW until done.
		internal bool Ready()
		{
			if (mWait is WaitForSeconds)
			{
				mWaitLeft -= Time.deltaTime;
				return mWaitLeft <= 0;
			}
			Coroutine other = mWait as Coroutine;
			if (other != null)
			{
				return other.isDone;
			}
			WWW www = mWait as WWW;
			return www == null || www.isDone;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// The host's part of the engine: one Step is one frame.
	public static class EngineLoop
	{
		internal static List<MonoBehaviour> sLive = new List<MonoBehaviour>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<Coroutine> waiting = new List<Coroutine>(sCoroutines);
			foreach (MonoBehaviour mb in sLive.ToArray())
			{
				if (!mb.mStarted)
				{
					mb.mStarted = true;
					Call(mb, "Start");
				}
				if (sLive.Contains(mb))
				{
					Call(mb, "Update");
				}
			}
			foreach (Coroutine coroutine in waiting)
			{
				if (!sLive.Contains(coroutine.mOwner))
				{
					sCoroutines.Remove(coroutine);
				}
				else if (coroutine.Ready())
				{
					coroutine.Resume();
					if (coroutine.isDone)
					{
						sCoroutines.Remove(coroutine);
					}
				}
			}
			GUI.sLabels.Clear();
			foreach (MonoBehaviour mb in sLive.ToArray())
			{
				Call(mb, "OnGUI");
			}
		}

		internal static void Call(MonoBehaviour mb, string message)
		{
			for (Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method == null)
				{
					continue;
				}
				try
				{
					method.Invoke(mb, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException.ToString());
				}
				return;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	// Kept in memory for the program's run.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> sInts = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return sInts.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			sInts[key] = value;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		IPhonePlayer,
		Android,
	}

	// The host may set the platform and both folders.
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");
		public static string streamingAssetsPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "StreamingAssets");
	}

	// The host may set the id; by default it is this machine's name.
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = Environment.MachineName;
	}
}
