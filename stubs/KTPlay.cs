// Stand-in for the KTPlay community SDK: only the members the game calls. It keeps what it is given,
// shows each call on the console, and its Deliver... methods let a caller deliver what the real service would.
using System;
using System.Collections;
using System.Collections.Generic;

public class KTPlayRewardsItem
{
	public string name;
	public string typeId;
	public double value;
}

public class KTPlayReward
{
	public ArrayList items = new ArrayList();
}

public class KTPlay
{
	public enum KTInterstialNotificationEvent
	{
		InterstitialNotificationWillAppear,
		InterstitialNotificationDidFinish,
		InterstitialNotificationUnknown,
	}

	private static Action<bool> sAvailabilityChanged;
	private static Action<bool> sActivityStatusChanged;
	private static Action sViewDidAppear;
	private static Action sViewDidDisappear;
	private static Action sSoundStart;
	private static Action sSoundStop;
	private static Action<string> sDeepLink;
	private static Action<KTPlayReward> sRewards;
	private static bool sEnabled;
	private static bool sShowing;
	private static HashSet<string> sCachedInterstitials = new HashSet<string>();
	private static Dictionary<string, Action<string, KTInterstialNotificationEvent>> sInterstitials = new Dictionary<string, Action<string, KTInterstialNotificationEvent>>();

	public static void SetAvailabilityChangedDelegate(Action<bool> callback) { sAvailabilityChanged = callback; }
	public static void SetActivityStatusChangedDelegate(Action<bool> callback) { sActivityStatusChanged = callback; }
	public static void SetViewDidAppearDelegate(Action callback) { sViewDidAppear = callback; }
	public static void SetViewDidDisappearDelegate(Action callback) { sViewDidDisappear = callback; }
	public static void SetSoundStartDelegate(Action callback) { sSoundStart = callback; }
	public static void SetSoundStopDelegate(Action callback) { sSoundStop = callback; }
	public static void SetDeepLinkDelegate(Action<string> callback) { sDeepLink = callback; }
	public static void SetDidDispatchRewardsDelegate(Action<KTPlayReward> callback) { sRewards = callback; }

	public static bool IsEnabled()
	{
		return sEnabled;
	}

	public static bool IsShowing()
	{
		return sShowing;
	}

	public static void Show()
	{
		Show("Show");
		sShowing = true;
		sViewDidAppear?.Invoke();
	}

	public static void ShareScreenshotToKT(string title, string description)
	{
		Show("ShareScreenshotToKT", title, description);
	}

	public static void ShareImageToKT(string imagePath, string title, string description)
	{
		Show("ShareImageToKT", imagePath, title, description);
	}

	public static void ShareVideoToKT(string videoPath, string title, string description)
	{
		Show("ShareVideoToKT", videoPath, title, description);
	}

	public static void ShowInterstitialNotification(string identifier, Action<string, KTInterstialNotificationEvent> callback)
	{
		Show("ShowInterstitialNotification", identifier);
		sInterstitials[identifier] = callback;
	}

	public static bool HasInterstitialNotification(string identifier)
	{
		return sCachedInterstitials.Contains(identifier);
	}

	// The real service fetches in the background; here the notification is cached at once.
	public static void RequestInterstitialNotification(string identifier)
	{
		Show("RequestInterstitialNotification", identifier);
		sCachedInterstitials.Add(identifier);
	}

	public static void SetNotificationEnabled(bool enabled)
	{
		Show("SetNotificationEnabled", enabled);
	}

	public static void DeliverAvailabilityChanged(bool isEnabled)
	{
		sEnabled = isEnabled;
		sAvailabilityChanged?.Invoke(isEnabled);
	}

	public static void DeliverActivityStatusChanged(bool hasActivityStatus)
	{
		sActivityStatusChanged?.Invoke(hasActivityStatus);
	}

	public static void DeliverDeepLink(string linkScheme)
	{
		sDeepLink?.Invoke(linkScheme);
	}

	public static void DeliverRewards(KTPlayReward reward)
	{
		sRewards?.Invoke(reward);
	}

	public static void DeliverViewDidDisappear()
	{
		sShowing = false;
		sViewDidDisappear?.Invoke();
	}

	public static void DeliverInterstitialEvent(string identifier, KTInterstialNotificationEvent notificationEvent)
	{
		sInterstitials[identifier](identifier, notificationEvent);
	}

	private static void Show(string call, params object[] args)
	{
		Console.WriteLine("[KTPlay] " + call + "(" + string.Join(", ", args) + ")");
	}
}
