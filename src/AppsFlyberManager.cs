/*
 * Singleton bridge that passes account, login, guide and purchase events to static methods of the
 * current Android activity. The instance is set in Awake and cleared in OnDestroy, so GetSingleton
 * returns null outside that span.
 */
using UnityEngine;

public class AppsFlyberManager : MonoBehaviour {
	private static AppsFlyberManager _instance;
	private AndroidJavaObject activity;

	public static AppsFlyberManager GetSingleton()
	{		
		return _instance;
	}
	
	public static bool IsInitialized()
	{
		return _instance != null;
	}

	void Awake () {
		_instance = this;
		activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");		
	}

	//创建完用户的统计
	public void OnAppsFlyberCreateUser(string id)
	{
		activity.CallStatic ("OnEventCreateUser", id);
	}
	//登录统计
	public void OnAppsFlyberLogin()
	{
		activity.CallStatic ("OnEventLogin");
	}
	//完成新手引导，每个玩家只统计一次
	public void OnAppsFlyberCompleteGuide()
	{
		activity.CallStatic ("OnEventCompleteGuide");
	}
	//购买统计
	public void OnAppsFlyberPurchase(float revenue)
	{
		Debug.Log ("22");
		activity.CallStatic ("OnEventPurchase", revenue);
	}


	void OnDestroy()
	{
		_instance = null;
	}

}
