/*
 * Connects the KTPlay community SDK to the game. Awake publishes the singleton and registers the
 * SDK callbacks. Availability and activity changes become RSMessageType messages, the SDK view
 * appearing pauses a running battle, deep links open game panels, and dispatched rewards go into
 * the bag. The public methods wrap SDK calls for showing the view, sharing files from
 * persistentDataPath, and showing or preloading interstitial notifications, whose events are
 * reported to GameAnalyticsManager.
 */
using UnityEngine;
using UNetPkg;

public class KTPlayManager : MonoBehaviour
{
    private static KTPlayManager _instance;

    public static KTPlayManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        _instance = this;

        KTPlay.SetAvailabilityChangedDelegate((isEnabled) =>
        {
            MessageDispatcher.PostMessage(RSMessageType.KTplayIcon);
        });

        KTPlay.SetActivityStatusChangedDelegate((hasActivityStatus) =>
        {
            MessageDispatcher.PostMessage(RSMessageType.KTPlayShowNewTip);
        });

        // Pauses through BattleManager only when BeatManager is initialized. The matching
        // disappear callback below only logs, so nothing in this class resumes play.
        KTPlay.SetViewDidAppearDelegate(() =>
        {
            Debug.Log("KTPlay:Game Pause");
			if(BeatManager.IsInitialized()) {
				BattleManager.GetSingleton().PauseAndShowUI();
			}
        });
		

        KTPlay.SetViewDidDisappearDelegate(() =>
        {
            Debug.Log("KTPlay:Game Resume");
        });

        KTPlay.SetSoundStartDelegate(() =>
        {
            Debug.Log("KTPlay:SetSoundStartDelegate");
        });

        KTPlay.SetSoundStopDelegate(() =>
        {
            Debug.Log("KTPlay:SetSoundStopDelegate");
        });

        KTPlay.SetDeepLinkDelegate((linkScheme) =>
        {
            Debug.Log("DeepLink:" + linkScheme);
            // Each known scheme plays a UI sound and opens one panel by name. "Achievement" opens
            // without a sound. Any unknown scheme does nothing beyond the log above. Matching is
            // exact and case-sensitive.
            switch (linkScheme)
            {
                case "Shop":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Hero_info_pop");
                    UIPanelManager.Instance.OpenUI("UIShop");
                    break;
                case "MusicBank":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_ Open_MusicTemple");
                    UIPanelManager.Instance.OpenUI("UIMusicTemple");
                    break;
                case "InfiniteLevel":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Infinite Entry");
                    // The enter type is set before the popup opens. This is the only scheme that
                    // changes player data.
                    ProxyManager.playerDataProxy.SetEnterType (ENTER_TYPE.INFINITE);
                    UIPanelManager.Instance.OpenUI("UIPlot_popup");
                    break;
                case "Map":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_ Enter_Map");
                    UIPanelManager.Instance.OpenUI("UIMap");
                    break;
                case "DailyBonus":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Hero_info_pop");
                    UIPanelManager.Instance.OpenUI("UIPopup_dailybonus");
                    break;
                case "Power":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Hero_info_pop");
                    UIPanelManager.Instance.OpenUI("UIEnergy_potionPOP");
                    break;
                case "Hero":
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_ Open_Altar");
                    UIPanelManager.Instance.OpenUI("UIHeroAltar");
                    break;
                case "Achievement":
                    UIPanelManager.Instance.OpenUI("UIAchievement");
                    break;
            }
        });

        KTPlay.SetDidDispatchRewardsDelegate((reward) =>
        {
            Debug.Log("KT_REWARD");
            // Each item's typeId is parsed as the bag item id, and its value is truncated to an
            // int count. For example, typeId "3" with value 5 adds five of item 3 and shows that
            // item's confirmation. A non-numeric typeId makes int.Parse throw, and the later items
            // are left unprocessed.
            for (int i = 0; i < reward.items.Count; i++)
            {
                KTPlayRewardsItem item = reward.items[i] as KTPlayRewardsItem;
                Debug.Log("SetDidDispatchRewardsDelegate:name:" + item.name + ",type:" + item.typeId + ",value:" + item.value);
                ProxyManager.bagDataProxy.AddItem(int.Parse(item.typeId), (int)item.value);
                ProxyManager.bagDataProxy.ShowItemConfirm(int.Parse(item.typeId));
            }
        });
    }

    public void Show()
    {
        // Skips the call when the SDK is disabled or its view is already on screen.
        if (KTPlay.IsEnabled() && !KTPlay.IsShowing())
        {
            KTPlay.Show();
        }
    }

    public void ShareScreenshotToKT(string title, string desc)
    {
        KTPlay.ShareScreenshotToKT(title, desc);
    }

    public void ShareImageToKT(string name, string title, string desc)
    {
        // The name is relative to persistentDataPath, so the file must already be saved there.
        string path = Application.persistentDataPath + "/" + name;
        KTPlay.ShareImageToKT(path, title, desc);
    }

    public void ShareVideoToKT(string name, string title, string description)
    {
        string path = Application.persistentDataPath + "/" + name;
        KTPlay.ShareVideoToKT(path, title, description);
    }

    public void ShowInterstitialNotification(string locationId)
    {
        KTPlay.ShowInterstitialNotification(locationId, (interstitialID, interstialNotificationEvent) =>
        {
            // Maps the three handled events to analytics labels for click, pop-up and unknown. Any
            // other event is not reported.
            switch (interstialNotificationEvent)
            {
                case KTPlay.KTInterstialNotificationEvent.InterstitialNotificationDidFinish:
                    GameAnalyticsManager.GetSingleton().OnSpAd(locationId, "点击");
                    break;
                case KTPlay.KTInterstialNotificationEvent.InterstitialNotificationWillAppear:
                    GameAnalyticsManager.GetSingleton().OnSpAd(locationId, "弹出");
                    break;
                case KTPlay.KTInterstialNotificationEvent.InterstitialNotificationUnknown:
                    GameAnalyticsManager.GetSingleton().OnSpAd(locationId, "未知");
                    break;
            }
        });
    }

    public void PreloadInterstitialNotification(string locationId)
    {
        // Requests a notification only when none is cached for this location, so repeated preloads
        // do not issue duplicate requests.
        if (!KTPlay.HasInterstitialNotification(locationId))
        {
            KTPlay.RequestInterstitialNotification(locationId);
        }
    }

    public void NotificationEnabled()
    {
        KTPlay.SetNotificationEnabled(true);
    }

    public void NotificationDisable()
    {
        KTPlay.SetNotificationEnabled(false);
    }

    void OnDestroy()
    {
        Debug.Log("onDestroy");
    }
}
