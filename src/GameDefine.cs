/// <summary>
/// Where the game's servers are.
/// </summary>
public static class GameDefine
{
	// The game server's address; this machine unless set otherwise.
	public static string SERVER_URL = "http://127.0.0.1:8090";

	// True when SERVER_URL is the outer network's server rather than a sandbox.
	public static bool IsOuterNetwork = false;
}
