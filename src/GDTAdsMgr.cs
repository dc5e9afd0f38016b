/*
 * Bridges the game to Android ad code through the current Unity player activity. On Awake the
 * singleton runs Init, which passes the ad slot ids, cube height and delay to the activity in one
 * SetGDTAdsArg call. It then schedules the interstitial, cube and reward loads at staggered times.
 * Every public show, hide and load method is a direct Java call on that stored activity object, so
 * each depends on Init having obtained it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;


public class GDTAdsMgr : MonoSingleton<GDTAdsMgr>
{

    #region 通过 Java 获取 设置变量
    /// <summary>
    ///Demo.Android.Demo 默认改成packetNam   appd id
    /// </summary>
    private string appId;
    /// <summary>
    /// banner 广告位
    /// </summary>
    private string bannerAdId;
    /// <summary>
    /// cube 广告位 
    /// </summary>
    private string cubeAdId;
    /// <summary>
    /// Teristitial 广告位
    /// </summary>
    private string interestitialId;
    /// <summary>
    /// Cube 广告高  dip
    /// </summary>
    private string cubeAd_Height;
    /// <summary>
    /// 激励视频广告 广告位
    /// </summary>
    private string rewardId;
    /// <summary>
    /// 显示广告 间隔时间
    /// </summary>
    private string delay;
    #endregion
    #region 参数
    private AndroidJavaClass mAndroidJavaClass;
    private AndroidJavaObject mAndroidJavaObject;

    #endregion
    #region 普通方法
    public GameObject a;
    protected override void Awake()
    {
        base.Awake();
        // base.Awake stores this component as the instance first, so Instance here returns this
        // object rather than creating a new one.
        Instance.OnSingletonInit();
    }
    protected override void OnSingletonInit()
    {
        base.OnSingletonInit();
        Init();//初始化
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    void Init()
    {
        appId = "YOUR_GDT_APP_ID";
        bannerAdId = string.Empty;
        cubeAdId = "YOUR_GDT_CUBE_AD_ID";
        interestitialId = "YOUR_GDT_INTERSTITIAL_AD_ID";
        rewardId = "YOUR_GDT_REWARD_AD_ID";
        cubeAd_Height = "320";
        delay = "120000";

        try
        {
            mAndroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mAndroidJavaObject = mAndroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            //设置广告变量 用于 在android端 获取 
            mAndroidJavaObject.Call("SetGDTAdsArg"
            , appId, bannerAdId, cubeAdId, interestitialId, cubeAd_Height, rewardId, delay);
        }
        catch (Exception e)
        {
        }
        // Loads start 0.5, 1.5 and 2.5 seconds after Init, one second apart. They are scheduled
        // even if the bridge setup above threw, since that exception is caught and ignored.
        Invoke("LoadInterteristalAd", 0.5f);
        Invoke("LoadCubeAd", 1.5f);
        Invoke("LoadRewardvideo", 2.5f);
    }
    /// <summary>
    /// 显示 广告条
    /// </summary>
    public void ShowBannerAd()
    {
        mAndroidJavaObject.Call("showBannerAd");
    }
    /// <summary>
    /// 隐藏 广告条
    /// </summary>
    public void HideBannerAd()
    {
        mAndroidJavaObject.Call("hideBannerAd");
    }
    /// <summary>
    /// 显示插屏广告
    /// </summary>

    public void ShowIntertertalAd()
    {
        mAndroidJavaObject.Call("showInterteristalAd");
    }
    public void LoadInterteristalAd()
    {
        mAndroidJavaObject.Call("loadInterteristalAd");
    }
    /// <summary>
    /// 显示 原生广告
    /// </summary>
    public void ShowCubeAd()
    {
        mAndroidJavaObject.Call("showCubeAd");
        Debug.Log("ShowCubeAd");
    }
    /// <summary>
    /// 隐藏原生广告
    /// </summary>
    public void HideCubeAd()
    {
        mAndroidJavaObject.Call("hideCubeAd");
        Debug.Log("HideCubeAd");
    }
    /// <summary>
    /// 显示激励广告
    /// </summary>
    public void ShowReward()
    {
        mAndroidJavaObject.Call("showRewardvideoAd");
    }
    public void LoadCubeAd()
    {
        mAndroidJavaObject.Call("loadCubeAd");
    }
    public void LoadRewardvideo()
    {
        mAndroidJavaObject.Call("loadRewardvideo");
    }
    /// <summary>
    /// Setting timeScale to 1 restores normal speed after PauseGame's 0, which stops time-scaled
    /// movement and scaled waits.
    /// </summary>
    void ResumeGame()
    {
        Time.timeScale = 1;
    }
    void PauseGame()
    {
        Time.timeScale = 0;
    }
    /// <summary>
    /// Grants two tips through GameManager and deactivates the object held in a.
    /// </summary>
    void Reward()
    {
        GameManager.Instance.GetTipsCount(2);

        a.SetActive(false);
    }
    #endregion
}
