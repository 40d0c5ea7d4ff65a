using UnityEngine;

/// <summary>
/// The game's own analytics events, reported through AnalyticsManager.
/// </summary>
public class GameAnalyticsManager : MonoBehaviour
{
	private static GameAnalyticsManager _instance;

	public static GameAnalyticsManager GetSingleton()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	//插屏广告
	public void OnSpAd(string location, string adEvent)
	{
		AnalyticsManager.GetSingleton().OnEvent("SpAd", "location", location, "event", adEvent);
	}
}
