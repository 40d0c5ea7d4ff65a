// Stand-in for the Unity engine's Android bridge (namespace UnityEngine): AndroidJavaClass and
// AndroidJavaObject. It stands for the game's Java activity and the SDKs behind it, and shows each call
// it receives as one line with the method and its arguments.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string mClassName;

		public AndroidJavaObject(string className)
		{
			mClassName = className;
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(mClassName + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("[Android] " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
