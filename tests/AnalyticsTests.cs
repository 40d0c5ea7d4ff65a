/*
 * Runs the analytics managers inside a scene and captures what they print. It checks that each
 * game call reaches TalkingData, the Android bridge or the iOS native layer with its arguments in
 * the expected form. The first test also turns TalkingData off and on again. The second counts the
 * native calls. The third checks when the hero ad is shown, which depends on the platform and a
 * saved pref.
 */
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void EachCallReachesItsServiceWithItsValues()
	{
		using (Scene scene = new Scene())
		{
			AnalyticsManager analytics = scene.Add<AnalyticsManager>();
			scene.Add<AppsFlyberManager>();
			string output = Scene.Output(() =>
			{
				// The session start logs in with the device id as an anonymous account, as the
				// SetAccountType check below expects.
				analytics.SessionStart();
				analytics.OnEvent("open");
				// Arguments after the event name are read as key and value pairs. TalkingData gets
				// them as a dictionary, and Android gets key,value pairs joined by '|'.
				analytics.OnEvent("level", "id", 3, "mode", "hard");
				// A key with no value is dropped, so this event reaches TalkingData with an empty
				// dictionary.
				analytics.OnEvent("solo", "id");
				// The charge request takes an order id from the manager, read later through
				// OrderId, and the success call reports that same id.
				analytics.OnChargeRequest("gems", 4.99, "USD", 100, "gp");
				analytics.OnChargeSuccess();
#pragma warning disable CS0618
				analytics.OnMissionBegain("m0");
#pragma warning restore CS0618
				analytics.OnMissionComplete("m1");
				analytics.OnMissionFailed("m2", "died");
				analytics.OnItemPurchase("potion", 2, 30);
				analytics.OnItemUse("potion", 1);
				analytics.OnEventCreateUser("u1");
				analytics.OnEventLogin();
				analytics.OnEventCompleteGuide();
				analytics.OnEventPurchase(1.5f);
				analytics.StartLevel("L1");
				analytics.FinishedLevel("L1");
				analytics.FailedLevel("L2");
			});
			string device = SystemInfo.deviceUniqueIdentifier;
			Assert.Contains("[TalkingData] TalkingDataGA.OnStart(YOUR_TALKINGDATA_APP_ID, GooglePlay)", output);
			Assert.Contains("[TalkingData] TDGAAccount.SetAccountType(" + device + ", ANONYMOUS)", output);
			// The plain event carries a time: key whose value changes from run to run, so only the
			// start of the line is matched.
			Assert.Contains("[TalkingData] TalkingDataGA.OnEvent(open, {time:=", output);
			Assert.Contains("[Android] OnEventSingle(open)", output);
			Assert.Contains("[TalkingData] TalkingDataGA.OnEvent(level, {id=3, mode=hard})", output);
			Assert.Contains("[Android] OnEventMulti(level, id,3|mode,hard)", output);
			Assert.Contains("[TalkingData] TalkingDataGA.OnEvent(solo, {})", output);
			string order = analytics.OrderId;
			Assert.Contains("[TalkingData] TDGAVirtualCurrency.OnChargeRequest(" + order + ", gems, 4.99, USD, 100, gp)", output);
			// Android's Pay gets the price, the item and the payment type, but not the 100 virtual
			// units.
			Assert.Contains("[Android] Pay(4.99,gems,1,0,gp)", output);
			Assert.Contains("[TalkingData] TDGAVirtualCurrency.OnChargeSuccess(" + order + ")", output);
			Assert.Contains("[TalkingData] TDGAMission.OnBegin(m0)", output);
			Assert.Contains("[TalkingData] TDGAMission.OnCompleted(m1)", output);
			Assert.Contains("[TalkingData] TDGAMission.OnFailed(m2, died)", output);
			Assert.Contains("[TalkingData] TDGAItem.OnPurchase(potion, 2, 30)", output);
			Assert.Contains("[Android] Buy(potion,2,30)", output);
			Assert.Contains("[TalkingData] TDGAItem.OnUse(potion, 1)", output);
			Assert.Contains("[Android] Use(potion,1,0)", output);
			Assert.Contains("[Android] OnEventCreateUser(u1)", output);
			// The newline checks that the two calls print one line each, next to each other and in
			// call order.
			Assert.Contains("[Android] OnEventLogin()\n[Android] OnEventCompleteGuide()", output);
			Assert.Contains("[Android] OnEventPurchase(1.5)", output);
			Assert.Contains("[Android] StartLevel(L1)\n[Android] FinishedLevel(L1)\n[Android] FailedLevel(L2)", output);

			// With TalkingData removed, events still reach Android, item use reaches neither
			// service, and the charge request still reaches TDGAVirtualCurrency.
			analytics.RemoveAnalyticsType(ANALYTICS_TYPE.TALKINGDATA);
			output = Scene.Output(() =>
			{
				analytics.OnEvent("open");
				analytics.OnMissionComplete("m1");
				analytics.OnItemUse("potion", 1);
				analytics.OnChargeRequest("gems", 1, "USD", 10, "gp");
			});
			Assert.DoesNotContain("TalkingDataGA", output);
			Assert.DoesNotContain("TDGAMission", output);
			Assert.DoesNotContain("Use(", output);
			Assert.Contains("[Android] OnEventSingle(open)", output);
			Assert.Contains("TDGAVirtualCurrency.OnChargeRequest", output);
			// The type is added back before the destroy, and destroying the component then ends
			// the TalkingData session through its OnDestroy.
			analytics.AddAnalyticsType(ANALYTICS_TYPE.TALKINGDATA);
			Assert.Contains("[TalkingData] TalkingDataGA.OnEnd()", Scene.Output(() => UnityEngine.Object.Destroy(analytics)));
		}
	}

	[Fact]
	public void HdcOrderIsLoggedAndEachNativeFunctionAnswers()
	{
		using (Scene scene = new Scene())
		{
			HDCAnalyticsManager hdc = scene.Add<HDCAnalyticsManager>();
			// The managed handler writes the order's fields as one line, and the assert copies
			// that text exactly.
			string output = Scene.Output(() => hdc.OnPostPlayerOrderFinish("o1", "t1", "ok", "4.99", "USD", "1", "gem", "iap", "hero", "3", "1"));
			Assert.Contains("orderID:o1,thirdOrderId:t1,state:ok,orderAmount:4.99,currency:USD,charge:1,goldType:gemorderType:iap,roleName:hero,level:3,viplevel:1", output);
			// NativeOutput captures the iOS native lines. Nine calls give nine lines, counted as
			// the pieces after splitting on newline, less one.
			string native = Scene.NativeOutput(() =>
			{
				HDCAnalyticsManager.SetUserInfo("s", "r", "c", "g", "n");
				HDCAnalyticsManager.PostPlayerOrderStart("o1");
				HDCAnalyticsManager.PostPlayerOrderFinish("o1", "t1", "ok", "4.99", "USD", "1", "gem", "iap", "hero", "3", "1");
				HDCAnalyticsManager.PostGoldObtain("n", "quest", "5", "50", "55");
				HDCAnalyticsManager.PostPlayerTask("daily", "1", "2", "50");
				HDCAnalyticsManager.PostPlayerStageStart("main", "3", "1");
				HDCAnalyticsManager.PostPlayerStageFinish("main", "3", "1", "win");
				HDCAnalyticsManager.HDCPlayerFightData("pvp", "solo", "map1", "song", "4");
				HDCAnalyticsManager.PostCustomEvent("ui", "open", "ok");
			});
			Assert.Contains("[iOS] PostPlayerOrderFinish(o1, t1, ok, 4.99, USD, 1, gem, iap, hero, 3, 1)", native);
			Assert.Contains("[iOS] PostCustomEvent(ui, open, ok)", native);
			Assert.Equal(9, native.Split('\n').Length - 1);
		}
	}

	[Fact]
	public void HeroAdFollowsItsParamAndShowsOnlyOnIPhone()
	{
		using (Scene scene = new Scene())
		{
			HeroAdManager ad = scene.Add<HeroAdManager>();
			scene.Add<DriverManager>();
			// The param string sets the flag: "1" gives true, and an empty string or "0" gives
			// false. The debug window keeps the last value it was given.
			ad.SetHeroAd("");
			Assert.False(ad.showHeroAd);
			ad.SetHeroAd("1");
			Assert.True(ad.showHeroAd);
			ad.SetHeroAd("0");
			Assert.False(ad.showHeroAd);
			Assert.Equal("param:0", DebugInfoWindow.GetInstance().TestParam);

			// With a map panel in the scene, setting the param on Android still shows no ad and
			// leaves the PopupSpAd pref at 0.
			scene.Add<UIMap>();
			Assert.DoesNotContain("ShowAdViewByHero", Scene.NativeOutput(() => ad.SetHeroAd("1")));
			Assert.Equal(0, PlayerPrefs.GetInt("PopupSpAd", 0));

			Assert.Equal("", Scene.NativeOutput(ad.ShowHeroAd));
			Application.platform = RuntimePlatform.IPhonePlayer;
			try
			{
				// Splitting on the call text gives two pieces, so the ad shows exactly once and
				// the pref becomes 1. A second call, with the pref at 1, shows nothing.
				Assert.Equal(2, Scene.NativeOutput(() => ad.SetHeroAd("1")).Split("[iOS] ShowAdViewByHero()").Length);
				Assert.Equal(1, PlayerPrefs.GetInt("PopupSpAd", 0));
				Assert.DoesNotContain("ShowAdViewByHero", Scene.NativeOutput(() => ad.SetHeroAd("1")));
				Assert.Equal("[iOS] RequestUnmengParamOnlineRuntime()\n", Scene.NativeOutput(ad.ShowHeroAd));
			}
			finally
			{
				// The platform is a static field shared by every test, so it goes back to Android
				// even when an assert fails.
				Application.platform = RuntimePlatform.Android;
			}
		}
	}
}
