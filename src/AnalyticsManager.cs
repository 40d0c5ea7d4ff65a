/*
 * Forwards game analytics events to the TalkingData SDK and to static methods on the current
 * Android activity, and hands account-level events to AppsFlyberManager. AnalyticsType is a bit
 * set of enabled back ends: Awake turns four on, and the session, event, mission and item methods
 * check the TALKINGDATA or UMENG bit before sending. The last instance to run Awake is the one
 * GetSingleton returns. OnChargeRequest has to come before OnChargeSuccess, since the latter
 * reports the OrderId the former stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class AnalyticsManager : MonoBehaviour {

	private static AnalyticsManager _instance;
	//talkingdata渠道
	public const string CHANNEL_ANDROID = "GooglePlay";
	public const string CHANNEL_IPHONE = "IOS";
	//talkingdata游戏appid
	public const string APPID = "YOUR_TALKINGDATA_APP_ID";

	/// <summary>
	/// The current Unity player activity, fetched once in Awake. Every CallStatic wrapper below
	/// goes through it, so none of them can run before Awake.
	/// </summary>
	private AndroidJavaObject activity;
	[HideInInspector]
	public ANALYTICS_TYPE AnalyticsType;
	//创建的账户
	public TDGAAccount Account;

	//orderid
	public string OrderId;

	public static AnalyticsManager GetSingleton()
	{		
		return _instance;
	}

	
	public static bool IsInitialized()
	{
		return _instance != null;
	}
	
	public void AddAnalyticsType(ANALYTICS_TYPE type)
	{
		this.AnalyticsType |= type;
	}
	
	public bool IsOpenAnalyticsType(ANALYTICS_TYPE type)
	{
		// The result is true only when every bit of type is set, so a combined value such as UMENG
		// | FLURRY needs both enabled.
		return (this.AnalyticsType & type) == type;
	}
	
	public void RemoveAnalyticsType (ANALYTICS_TYPE type)
	{
		this.AnalyticsType &= ~type;
	}


	void Awake () {
		_instance = this;
		activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");		
		AddAnalyticsType(ANALYTICS_TYPE.UMENG | ANALYTICS_TYPE.TALKINGDATA | ANALYTICS_TYPE.FLURRY | ANALYTICS_TYPE.APPSFLYBER);
	}
	//talkingdata
	//首次打开程序，初始化相关信息
	public void SessionStart()
	{
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TalkingDataGA.OnStart(APPID, CHANNEL_ANDROID);
			Account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
			Account.SetAccountType(AccountType.ANONYMOUS);
		}
	}
	//退出游戏
	public void SessionEnd()
	{
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TalkingDataGA.OnEnd();
		}
	}
	//购买充值
	public void OnChargeRequest(string productName,double price,string currencyType,double virtualCurrencyAmount, string paymentType)
	{
		// The order id is the local time as text. It is kept in OrderId so OnChargeSuccess can
		// report the same id, and a second request before success replaces it.
		OrderId =System.DateTime.Now.ToString();
		TDGAVirtualCurrency.OnChargeRequest(OrderId, productName, price, currencyType, virtualCurrencyAmount, paymentType);

		//appsflyber支付事件
		StringBuilder builder = new StringBuilder ();
		// For example, price 4.99, product "gems" and payment "gp" give "4.99,gems,1,0,gp"; the
		// price is written with the invariant culture's decimal point.
		builder.Append (price.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(",").Append(productName).Append (",").Append ("1").Append (",").Append ("0").Append(",").Append (paymentType);
		Pay(builder.ToString());
	}
	//购买充值成功
	public void OnChargeSuccess()
	{
		TDGAVirtualCurrency.OnChargeSuccess(OrderId);
	}
	//自定义事件，数量统计
	public void OnEvent (string eventId)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// Each single-id event carries one parameter holding the local time as text.
		parameters.Add("time:", System.DateTime.Now.ToString());
		if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TalkingDataGA.OnEvent(eventId, parameters);
		}

		if (IsOpenAnalyticsType(ANALYTICS_TYPE.UMENG))
		{
			OnEventSingle(eventId);
		}
	}

	public void OnEvent(string eventId, params object[] args)
	{
		// Args are read as key, value pairs, and an odd trailing argument is ignored. For
		// ("level", 3, "mode", "hard") the UMENG string becomes "level,3|mode,hard".
		int count = args.Length / 2;
		string parameterKey = string.Empty;
		string parameterValue = string.Empty;

		//为flurry统计添加
		StringBuilder builder = new StringBuilder();
		for (int index = 0; index < count; ++index)
		{
			parameterKey = args[index*2].ToString();
			parameterValue = args[index*2+1].ToString();
			builder.Append(parameterKey).Append(",").Append(parameterValue).Append("|");
		}
		// Drops the final "|". With no pairs the builder stays empty.
		if (builder.Length > 0)
		{
			builder.Remove(builder.Length-1, 1);
		}
		//为talkingdata统计添加
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		count = args.Length / 2;
		for (int index = 0; index < count; ++index)
		{
			// Keys must be strings or the cast throws InvalidCastException, and a repeated key
			// makes Dictionary.Add throw ArgumentException.
			parameterKey = (string)args[index * 2];
			parameters.Add(parameterKey, args[index * 2 + 1]);
		}
		if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TalkingDataGA.OnEvent(eventId, parameters);
		}
		
		if (IsOpenAnalyticsType(ANALYTICS_TYPE.UMENG))
		{		
			OnEventMulti(eventId, builder.ToString());
		}
	}

	[Obsolete("This method is obsoleted; use OnEvent(string eventId, params object[] args) instead!")]
	//任务统计，后续版本可能会删除
	public void OnMissionBegain(string missionid)
	{
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TDGAMission.OnBegin(missionid);		
		}
	}

	public void OnMissionComplete(string missionid)
	{
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TDGAMission.OnCompleted(missionid);
		}
	}

	public void OnMissionFailed(string missionid, string result)
	{
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TDGAMission.OnFailed(missionid, result);	
		}
	}
	
	//道具购买统计
	public void OnItemPurchase(string item,int itemNumber,double priceInVirtualCurrency)
	{
		// The Buy call to the activity sits inside this check, so it is skipped whenever the
		// TALKINGDATA bit is off.
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
			
			//appsflyber购买事件
			StringBuilder builder = new StringBuilder ();
			// For item "sword", 2 and a price of 30 the string is "sword,2,30".
			builder.Append (item).Append(",").Append(itemNumber).Append (",").Append (priceInVirtualCurrency.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Buy(builder.ToString());
		}
	}
	//道具使用统计
	public void OnItemUse(string item, int itemNumber)
	{
		if(IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
		{
			TDGAItem.OnUse(item, itemNumber);

			//appsflyber使用事件
			StringBuilder builder = new StringBuilder ();
			builder.Append (item).Append(",").Append(itemNumber).Append (",").Append ("0");
			Use(builder.ToString());
		}
	}

	//Appsflyber
	//创建完用户的统计
	public void OnEventCreateUser(string id)
	{
		// Needs an AppsFlyberManager that has run Awake. Otherwise GetSingleton returns null and
		// these four forwarding calls throw NullReferenceException.
		AppsFlyberManager.GetSingleton().OnAppsFlyberCreateUser(id);
	}
	//登录统计
	public void OnEventLogin()
	{
		AppsFlyberManager.GetSingleton().OnAppsFlyberLogin();
	}
	//完成新手引导，每个玩家只统计一次
	public void OnEventCompleteGuide()
	{
		AppsFlyberManager.GetSingleton().OnAppsFlyberCompleteGuide();
	}
	//购买统计
	public void OnEventPurchase(float revenue)
	{
		Debug.Log ("OnEventPurchase");
		AppsFlyberManager.GetSingleton().OnAppsFlyberPurchase(revenue);
	}

	public void StartLevel (string name)
	{
		activity.CallStatic ("StartLevel", name);
	}

	public void FinishedLevel (string name)
	{
		activity.CallStatic ("FinishedLevel", name);
	}

	public void FailedLevel (string name)
	{
		activity.CallStatic ("FailedLevel", name);
	}

	//购买
	public void Buy(string paramsdata)
	{
		activity.CallStatic("Buy",paramsdata);
	}

	//使用
	public void Use(string paramsdata)
	{
		activity.CallStatic("Use", paramsdata);
	}

	//支付
	public void Pay(string paramsdata)
	{
		activity.CallStatic("Pay",paramsdata);
	}

	//自定义事件统计,无参
	public void OnEventSingle(string paramsdata)
	{
		activity.CallStatic("OnEventSingle",paramsdata);
	}
	//自定义事件统计(非触发)    
	public void OnEventMulti(string eventName,string paramsdata)
	{
		activity.CallStatic("OnEventMulti",eventName,paramsdata);
	}

	void OnDestroy()
	{
		// Ending the TalkingData session here ties it to this object's lifetime. It is only sent
		// if the TALKINGDATA bit is still set.
		SessionEnd();
	}
}
