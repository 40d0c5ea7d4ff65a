using UnityEngine;

/// <summary>
/// The battle of a beat session.
/// </summary>
public class BattleManager : MonoBehaviour
{
	private static BattleManager _instance;

	public bool mPaused;

	public static BattleManager GetSingleton()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void PauseAndShowUI()
	{
		mPaused = true;
		UIPanelManager.Instance.OpenUI("UIPause");
	}
}
