using UnityEngine;

/// <summary>
/// A component of which the latest awakened one is reached through Instance.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = (T)this;
	}

	protected virtual void OnDestroy()
	{
	}
}
