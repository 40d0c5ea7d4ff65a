/*
 * Routes the network package's log lines to Unity's Debug log at the matching level: info, warning
 * or error.
 */
using UnityEngine;

namespace UNetPkg
{
	public static class UNetUtility
	{
		public static void Log(string logStr)
		{
			Debug.Log(logStr);
		}

		public static void LogWarning(string warningStr)
		{
			Debug.LogWarning(warningStr);
		}

		public static void LogError(string errorStr)
		{
			Debug.LogError(errorStr);
		}
	}
}
