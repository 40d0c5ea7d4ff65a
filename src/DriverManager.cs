/*
 * Keeps the latest awakened instance in a static field for GetSingleton, and forwards a request
 * for online parameters to a native function.
 */
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Reaches the native player for its online parameters.
/// </summary>
public class DriverManager : MonoBehaviour
{
	private static DriverManager _instance;

	/// <summary>
	/// "__Internal" binds to a function linked into the player itself rather than to a separate
	/// library.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "RequestUnmengParamOnlineRuntime")]
	private static extern void RequestUnmengParamOnlineRuntimeNative();

	public static DriverManager GetSingleton()
	{
		// Null until Awake has run on an instance.
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void RequestUnmengParamOnlineRuntime()
	{
		Debug.Log("RequestUnmengParamOnlineRuntime");
		RequestUnmengParamOnlineRuntimeNative();
	}
}
