/// <summary>
/// Debug values shown by the game's debug overlays.
/// </summary>
public class DebugInfoWindow
{
	private static DebugInfoWindow _instance;

	public static bool MoneyInBank;

	public static bool ShowMoneyTips;

	public string TestParam;

	public static DebugInfoWindow GetInstance()
	{
		if (_instance == null)
		{
			_instance = new DebugInfoWindow();
		}
		return _instance;
	}
}
