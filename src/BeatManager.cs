using UnityEngine;

/// <summary>
/// Runs a beat session; the session lasts while this component lives.
/// </summary>
public class BeatManager : MonoBehaviour
{
	private static BeatManager _instance;

	public static bool IsInitialized()
	{
		return _instance != null;
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}
}
