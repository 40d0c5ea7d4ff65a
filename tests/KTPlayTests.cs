/*
 * Feeds KTPlay callbacks to the KTPlayManager in a scene and checks what the game does in answer.
 * Deep links open panels, rewards fill the bag, and availability changes are posted as messages.
 * The community view pauses a running battle, and shares and interstitial ads reach the service
 * and analytics. Open panels are read from the panel manager's list, whose last entry is the
 * newest.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class KTPlayTests
{
	static List<string> Panels
	{
		get { return UIPanelManager.Instance.mOpenPanels; }
	}

	[Fact]
	public void DeepLinksPlayTheirSoundAndOpenTheirPanel()
	{
		using (Scene scene = new Scene())
		{
			scene.Add<KTPlayManager>();
			// The two arrays pair by index: each link should open the panel at the same position.
			string[] links = { "Shop", "MusicBank", "InfiniteLevel", "Map", "DailyBonus", "Power", "Hero", "Achievement" };
			string[] panels = { "UIShop", "UIMusicTemple", "UIPlot_popup", "UIMap", "UIPopup_dailybonus", "UIEnergy_potionPOP", "UIHeroAltar", "UIAchievement" };
			for (int i = 0; i < links.Length; i++)
			{
				// Output runs the lambda at once, so it reads the current i.
				string output = Scene.Output(() => KTPlay.DeliverDeepLink(links[i]));
				// Every link but Achievement plays a UI sound effect.
				Assert.Equal(links[i] != "Achievement", output.Contains("[FMOD] PlaySoundEffect(event:/SFX/UI/"));
				Assert.Equal(panels[i], Panels[Panels.Count - 1]);
			}
			// After the loop the player's enter type is INFINITE.
			Assert.Equal(ENTER_TYPE.INFINITE, ProxyManager.playerDataProxy.mEnterType);
			int open = Panels.Count;
			// Links are matched with case: lowercase shop opens nothing.
			KTPlay.DeliverDeepLink("shop");
			Assert.Equal(open, Panels.Count);
		}
	}

	[Fact]
	public void RewardsGoToTheBagWithAConfirmEach()
	{
		using (Scene scene = new Scene())
		{
			scene.Add<KTPlayManager>();
			KTPlayReward reward = new KTPlayReward();
			reward.items.Add(new KTPlayRewardsItem { name = "gem", typeId = "1001", value = 5.7 });
			reward.items.Add(new KTPlayRewardsItem { name = "potion", typeId = "1002", value = 1 });
			int open = Panels.Count;
			// GetValueOrDefault gives 0 when the bag has no entry for the gem id yet.
			int gems = ProxyManager.bagDataProxy.mItems.GetValueOrDefault(1001);
			KTPlay.DeliverRewards(reward);
			// A value of 5.7 adds 5, with the fraction dropped.
			Assert.Equal(gems + 5, ProxyManager.bagDataProxy.mItems[1001]);
			// The potion count is only checked to be at least 1.
			Assert.True(ProxyManager.bagDataProxy.mItems[1002] >= 1);
			// Each reward item opens its own confirm panel, appended in item order.
			Assert.Equal(new[] { "UIItemConfirm", "UIItemConfirm" }, Panels.GetRange(open, Panels.Count - open));
		}
	}

	[Fact]
	public void TheViewPausesABeatSessionAndAvailabilityIsPosted()
	{
		using (Scene scene = new Scene())
		{
			KTPlayManager manager = scene.Add<KTPlayManager>();
			List<RSMessageType> posted = new List<RSMessageType>();
			System.Action<object> icon = _ => posted.Add(RSMessageType.KTplayIcon);
			System.Action<object> tip = _ => posted.Add(RSMessageType.KTPlayShowNewTip);
			MessageDispatcher.AddObserverWithParam(icon, RSMessageType.KTplayIcon);
			MessageDispatcher.AddObserverWithParam(tip, RSMessageType.KTPlayShowNewTip);
			// Availability is posted as KTplayIcon and activity status as KTPlayShowNewTip. Once
			// the icon observer is removed, the second availability change adds nothing to the
			// list.
			KTPlay.DeliverAvailabilityChanged(true);
			KTPlay.DeliverActivityStatusChanged(true);
			MessageDispatcher.RemoveObserverWithParam(icon, RSMessageType.KTplayIcon);
			KTPlay.DeliverAvailabilityChanged(true);
			MessageDispatcher.RemoveObserverWithParam(tip, RSMessageType.KTPlayShowNewTip);
			Assert.Equal(new[] { RSMessageType.KTplayIcon, RSMessageType.KTPlayShowNewTip }, posted);

			int open = Panels.Count;
			// The first Show calls the service and opens no panel. While the view is showing, a
			// second Show prints nothing.
			Assert.Contains("[KTPlay] Show()", Scene.Output(manager.Show));
			Assert.True(KTPlay.IsShowing());
			Assert.Equal(open, Panels.Count);
			Assert.Equal("", Scene.Output(manager.Show));
			KTPlay.DeliverViewDidDisappear();

			// With beat and battle managers present, Show pauses the battle and opens UIPause on
			// top.
			scene.Add<BeatManager>();
			BattleManager battle = scene.Add<BattleManager>();
			manager.Show();
			Assert.True(battle.mPaused);
			Assert.Equal("UIPause", Panels[Panels.Count - 1]);
			KTPlay.DeliverViewDidDisappear();
		}
	}

	[Fact]
	public void SharesAndInterstitialsReachTheService()
	{
		using (Scene scene = new Scene())
		{
			KTPlayManager manager = scene.Add<KTPlayManager>();
			scene.Add<AnalyticsManager>();
			scene.Add<GameAnalyticsManager>();
			string output = Scene.Output(() =>
			{
				manager.ShareImageToKT("a.png", "t", "d");
				manager.ShareVideoToKT("b.mp4", "t", "d");
			});
			// Shared file names are made into paths under the persistent folder.
			Assert.Contains("ShareImageToKT(" + Application.persistentDataPath + "/a.png, t, d)", output);
			Assert.Contains("ShareVideoToKT(" + Application.persistentDataPath + "/b.mp4, t, d)", output);

			manager.ShowInterstitialNotification("home");
			output = Scene.Output(() =>
			{
				// Each of the three named events sends one SpAd event with the location and its
				// own label. The undefined value 9 sends none, which is why there are three
				// TalkingData lines.
				KTPlay.DeliverInterstitialEvent("home", KTPlay.KTInterstialNotificationEvent.InterstitialNotificationWillAppear);
				KTPlay.DeliverInterstitialEvent("home", KTPlay.KTInterstialNotificationEvent.InterstitialNotificationDidFinish);
				KTPlay.DeliverInterstitialEvent("home", KTPlay.KTInterstialNotificationEvent.InterstitialNotificationUnknown);
				KTPlay.DeliverInterstitialEvent("home", (KTPlay.KTInterstialNotificationEvent)9);
			});
			Assert.Contains("OnEvent(SpAd, {location=home, event=弹出})", output);
			Assert.Contains("OnEvent(SpAd, {location=home, event=点击})", output);
			Assert.Contains("OnEvent(SpAd, {location=home, event=未知})", output);
			Assert.Equal(3, output.Split("[TalkingData]").Length - 1);

			output = Scene.Output(() =>
			{
				manager.PreloadInterstitialNotification("shop");
				manager.PreloadInterstitialNotification("shop");
			});
			// Preloading the same location twice requests it only once.
			Assert.Equal("[KTPlay] RequestInterstitialNotification(shop)\n", output);
		}
	}
}
