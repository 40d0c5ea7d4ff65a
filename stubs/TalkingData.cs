// Stand-in for the TalkingData game analytics SDK: only the members the game calls. Each call shows its
// name and arguments on the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AccountType
{
	ANONYMOUS,
}

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
		Show("TalkingDataGA.OnStart", appId, channelId);
	}

	public static void OnEnd()
	{
		Show("TalkingDataGA.OnEnd");
	}

	public static string GetDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, object> pair in parameters)
		{
			pairs.Add(pair.Key + "=" + pair.Value);
		}
		Show("TalkingDataGA.OnEvent", actionId, "{" + string.Join(", ", pairs) + "}");
	}

	/// <summary>
	/// Writes each call to the console and returns. Unlike the TalkingData SDK, nothing is sent to
	/// its service.
	/// </summary>
	internal static void Show(string call, params object[] args)
	{
		Console.WriteLine("[TalkingData] " + call + "(" + string.Join(", ", args) + ")");
	}
}

public class TDGAAccount
{
	private string mAccountId;

	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingDataGA.Show("TDGAAccount.SetAccount", accountId);
		TDGAAccount account = new TDGAAccount();
		account.mAccountId = accountId;
		return account;
	}

	public void SetAccountType(AccountType type)
	{
		TalkingDataGA.Show("TDGAAccount.SetAccountType", mAccountId, type);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TalkingDataGA.Show("TDGAVirtualCurrency.OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		TalkingDataGA.Show("TDGAVirtualCurrency.OnChargeSuccess", orderId);
	}
}

public static class TDGAMission
{
	public static void OnBegin(string missionId)
	{
		TalkingDataGA.Show("TDGAMission.OnBegin", missionId);
	}

	public static void OnCompleted(string missionId)
	{
		TalkingDataGA.Show("TDGAMission.OnCompleted", missionId);
	}

	public static void OnFailed(string missionId, string cause)
	{
		TalkingDataGA.Show("TDGAMission.OnFailed", missionId, cause);
	}
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		TalkingDataGA.Show("TDGAItem.OnPurchase", item, itemNumber, priceInVirtualCurrency);
	}

	public static void OnUse(string item, int itemNumber)
	{
		TalkingDataGA.Show("TDGAItem.OnUse", item, itemNumber);
	}
}
