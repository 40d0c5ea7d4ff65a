/*
 * Adds the game's managers as components of the launcher's own GameObject in Awake. In Start it
 * begins the analytics session and runs the hot update in two stages. CheckClientVersion runs
 * first, and Launch starts only from the third callback given to Init.
 */
using UnityEngine;

/// <summary>
/// The game's start: adds the managers to its GameObject, then starts the analytics session and the
/// resource hot update.
/// </summary>
public class GameLauncher : MonoBehaviour
{
	void Awake()
	{
		// The managers are added in Awake, so each one exists before Start looks up
		// AnalyticsManager and ResHotUpdateManager.
		gameObject.AddComponent<AnalyticsManager>();
		gameObject.AddComponent<AppsFlyberManager>();
		gameObject.AddComponent<HDCAnalyticsManager>();
		gameObject.AddComponent<GameAnalyticsManager>();
		gameObject.AddComponent<HeroAdManager>();
		gameObject.AddComponent<DriverManager>();
		gameObject.AddComponent<KTPlayManager>();
		gameObject.AddComponent<HttpNetManager>();
		gameObject.AddComponent<RankManager>();
		gameObject.AddComponent<ResHotUpdateManager>();
		Debug.Log("Launcher: managers awake");
	}

	void Start()
	{
		AnalyticsManager.GetSingleton().SessionStart();
		ResHotUpdateManager hotUpdate = ResHotUpdateManager.GetSingleton();
		hotUpdate.Init(
			() => Debug.Log("Launcher: hot update start"),
			() => Debug.Log("Launcher: hot update complete"),
			() =>
			{
				Debug.Log("Launcher: client version checked");
				// Launch runs as a coroutine of this launcher, so it stops if the launcher's
				// GameObject is destroyed.
				StartCoroutine(hotUpdate.Launch());
			},
			(progress, total) => Debug.Log("Launcher: hot update " + progress + "/" + total));
		StartCoroutine(hotUpdate.CheckClientVersion());
	}
}
