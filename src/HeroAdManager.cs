/*
 * Decides whether to pop up a native hero advertisement at most once per install. SetHeroAd gets a
 * numeric switch. When the switch is on, the PlayerPrefs flag "PopupSpAd" is still unset, the UI
 * map exists and the player's guide is not complete, it asks the platform whether an ad is ready.
 * If one is, it shows the ad and records the flag so it never pops up again. Only the iPhone
 * player ever reports an ad as available.
 */
using UnityEngine;

using System.Runtime.InteropServices;

public class HeroAdManager : MonoBehaviour
{
    private static HeroAdManager _instance;

    [HideInInspector]
    public bool showHeroAd;

    [DllImport("__Internal")]
    public static extern bool HeroAdAvaliable();

    [DllImport("__Internal")]
    public static extern void ShowAdViewByHero();

    public static HeroAdManager GetSingleton()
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
    }

    void OnDestroy()
    {
        Debug.Log("onDestroy");
    }

    public void SetHeroAd(string param)
    {
        // Example: "" or "0" leaves showHeroAd false and returns. "1" or any other nonzero number
        // turns it on. Non-numeric text makes int.Parse throw.
        int isshow = 0;
        DebugInfoWindow.GetInstance().TestParam = "param:"+param;
        if (param == string.Empty)
        {
            isshow = 0;
        }
        else
        {
            isshow = int.Parse(param);
        }
        showHeroAd = isshow == 0 ? false : true;
        if (!showHeroAd)
        {
            Debug.Log("AD:CLOSE");
            return;
        }
        // isshow is reused here for the persisted flag, where 1 means the ad has already been
        // shown.
        isshow = PlayerPrefs.GetInt("PopupSpAd", 0);
        //不需要弹出
        if (isshow == 1 || !UIMap.IsInitialized())
        {
            return;
        }
		if (!PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete)
		{
        //判断是否可以弹出
        bool available = HeroAdAvaliableByPlatform();
        Debug.Log("AD_SHOW:" + available);
        if (HeroAdAvaliableByPlatform())
        {
            //设置已经弹出显示
            PlayerPrefs.SetInt("PopupSpAd", 1);
            //开始弹出广告
            ShowAdViewByHero();
        }
		}
    }

    //初始化平台数据
    public void ShowHeroAd()
    {
        
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DriverManager.GetSingleton().RequestUnmengParamOnlineRuntime();
        }
    }

    /// <summary>
    /// On the iPhone player this asks the native ad SDK; every other platform has no hero ad.
    /// </summary>
    public bool HeroAdAvaliableByPlatform()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return HeroAdAvaliable();
        }
        return false;
    }


    /// <summary>
    /// Shows the ad whenever one is available, skipping the switch, the PlayerPrefs flag and the
    /// guide check.
    /// </summary>
    public void HeroADTest()
    {
        if (HeroAdAvaliableByPlatform())
        {
            ShowAdViewByHero();
        }
    }
}
