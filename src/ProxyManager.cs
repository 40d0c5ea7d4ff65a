/// <summary>
/// The tables and player data that the game reads from anywhere, each created once.
/// </summary>
public static class ProxyManager
{
	public static readonly BuffDataProxy buffDataProxy = new BuffDataProxy();
	public static readonly PlayerDataProxy playerDataProxy = new PlayerDataProxy();
	public static readonly BagDataProxy bagDataProxy = new BagDataProxy();
	public static readonly VIPSubscriptionProxy VipConfigProxy = new VIPSubscriptionProxy();
}
