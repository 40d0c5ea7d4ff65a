/// <summary>
/// The player's saved progress.
/// </summary>
public class PlayerData
{
	public bool GuidePlayComplete;
}

public class PlayerDataPrefs
{
	private static PlayerDataPrefs _instance;

	/// <summary>
	/// GetPlayerData hands out this same object, so a change made through it is seen by every
	/// caller.
	/// </summary>
	private PlayerData mPlayerData = new PlayerData();

	public static PlayerDataPrefs GetSingleton()
	{
		if (_instance == null)
		{
			_instance = new PlayerDataPrefs();
		}
		return _instance;
	}

	public PlayerData GetPlayerData()
	{
		return mPlayerData;
	}
}
