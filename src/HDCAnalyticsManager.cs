/*
 * Bridges the game to a native analytics library linked into the player. The static extern methods
 * call straight into native code through the "__Internal" import, and every argument travels as a
 * string, including amounts, levels and counts. Awake stores the component as a shared singleton
 * that GetSingleton returns and IsInitialized checks. The order-finish handler writes its fields
 * to the Unity log.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class HDCAnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Each Awake sets this, so the last instance to wake wins. It is never cleared, but Unity's
    /// overloaded null check makes a destroyed instance compare equal to null, so IsInitialized
    /// turns false after destruction.
    /// </summary>
    private static HDCAnalyticsManager _instance;

    [DllImport("__Internal")]
    public static extern void SetUserInfo(string serverId, string roleId,
                                          string channeluserId, string gameuserId, string roleName);

    [DllImport("__Internal")]
    public static extern void PostPlayerOrderStart(string orderId);

    [DllImport("__Internal")]
    public static extern void PostPlayerOrderFinish(string orderId, string thirdOrderId, string state,
                                                    string orderAmount, string currency, string charge, string goldType, string orderType,
                                                    string roleName, string level, string vipLevel);

    [DllImport("__Internal")]
    public static extern void PostGoldObtain(string roleName, string reason, string goldDetailFree, string goldCurrentGold, string totalAmount);

    [DllImport("__Internal")]
    public static extern void PostPlayerTask(string taskType, string TaskId, string subTaskId, string taskProgr);

    [DllImport("__Internal")]
    public static extern void PostPlayerStageStart(string stageType, string stageId, string stageCount);

    [DllImport("__Internal")]
    public static extern void PostPlayerStageFinish(string stageType, string stageId, string stageCount, string resultType);

    [DllImport("__Internal")]
    public static extern void HDCPlayerFightData(string fightType, string fightMode, string fightMap, string fightMusic, string fightLevel);

    [DllImport("__Internal")]
    public static extern void PostCustomEvent(string eventType, string eventSubType, string eventState);


    /// <summary>
    /// Returns null until some instance has run Awake, so callers should check IsInitialized first.
    /// </summary>
    public static HDCAnalyticsManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    private void Awake()
    {
        _instance = this;
    }

    public void OnPostPlayerOrderStart(string orderId)
    {
    }

    /// <summary>
    /// Joins all eleven order fields into a single Debug.Log line, so callers must already have
    /// formatted numeric values such as amount, level and VIP level as text.
    /// </summary>
    public void OnPostPlayerOrderFinish(string orderId, string thirdOrderId, string state,
                                        string orderAmount, string currency, string charge, string goldType, string orderType,
                                        string roleName, string level, string vipLevel)
    {
        Debug.Log("orderID:" + orderId + ",thirdOrderId:" + thirdOrderId + ",state:" + state + ",orderAmount:" + orderAmount 
            + ",currency:" + currency + ",charge:" + charge + ",goldType:" + goldType + "orderType:" + orderType+",roleName:"+roleName+",level:"+level+",viplevel:"+vipLevel);
    }

    void OnDestroy()
    {
        Debug.Log("onDestroy");
    }
}
