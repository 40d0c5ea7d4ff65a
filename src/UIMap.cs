using UnityEngine;

/// <summary>
/// The world map screen; initialized while it is open.
/// </summary>
public class UIMap : MonoBehaviour
{
	private static UIMap _instance;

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
