/*
 * Wraps a mini-game ad SDK component behind static calls for banners, interstitials and rewarded
 * videos, next to an analytics event sender, a platform router for ads and a notification
 * component. ThirdPartAds.Init attaches one component, reads the MiniSdk from the same GameObject,
 * registers SdkCallback and starts SDK init; the Initialized event sets m_Init and preloads a
 * rewarded video. A rewarded request either plays a loaded video at once or opens a waiting page
 * and polls each frame until one loads or time runs out. The result callback is kept in
 * rewardedAdFinish, and SdkCallback invokes it with true on reward or false on close or play
 * failure, then clears it. ThirdPartEventTool sends every event name to both TalkingDataGA and
 * AppLog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Tools;
using SDK;
using Logger;
/// <summary>
/// 第三方广告
/// </summary>
public class ThirdPartAds : MonoBehaviour {
    /// <summary>
    /// 管理类
    /// </summary>
    private static ThirdPartAds g_Instance = null;
    /// <summary>
    /// Read from this component's own GameObject in InitSDK; if none is found no callback is
    /// registered, so m_Init stays false.
    /// </summary>
    private SDK.MiniSdk m_miniSdk;
    /// <summary>
    /// Set only by the SDK's Initialized event; every show method checks it first.
    /// </summary>
    private bool m_Init = false;
    /// <summary>
    /// Pending interstitial close callback, invoked and cleared by DoIntersititialAdBack.
    /// </summary>
    private Action m_OnInterstitialAdClose = null;
    

    /// <summary>
    /// 初始化第三方广告管理
    /// </summary>
    /// <param name="trans">父节点</param>
    public static void Init(Transform trans)
    {
        // Only the first call creates the component; later calls, even with another Transform, are
        // ignored.
        if (g_Instance == null)
        {
            // InitSDK reads MiniSdk from this same GameObject, so the SDK component must already
            // sit on trans's GameObject.
            g_Instance = trans.gameObject.AddMissingComponent<ThirdPartAds>();
            g_Instance.InitSDK();
        }
    }

    /// <summary>
    /// 显示Banner
    /// </summary>
    public static void ShowBanner(SDK.MiniSdk.AdPosition adPos = SDK.MiniSdk.AdPosition.BottomCenter)
    {
        // Calls made before Init are dropped silently.
        if (g_Instance != null)
        {
            g_Instance._ShowBanner(adPos);
        }
    }

    /// <summary>
    /// 隐藏Banner
    /// </summary>
    public static void HideBanner()
    {
        if (g_Instance != null)
        {
            g_Instance._HideBanner();
        }
    }

    /// <summary>
    /// 显示插屏
    /// </summary>
    /// <param name="onAdClose"></param>
    public static void ShowInterstitialAd(System.Action onAdClose = null)
    {
    }
    
    /// <summary>
    /// 显示视频广告
    /// </summary>
    public static void ShowRewardedAd(Action<bool> onRewardAdBack = null)
    {
        // Before Init the callback is never invoked, unlike the not-initialized path in
        // _ShowRewardedAd, which reports false.
        if (g_Instance != null)
        {
            LogWarp.LogError("ThirdPartAds ShowRewardedAd ShowRewardedAd");
            Debug.Log("ThirdPartAds ShowRewardedAd 2");
            g_Instance._ShowRewardedAd(onRewardAdBack);
        }
    }


    /// <summary>
    /// Returns false, so the !isNeedAds checks in _ShowBanner, _ShowInterstitialAd and _HideBanner
    /// always take their early-return path.
    /// </summary>
    bool isNeedAds
    {
        get
        {
            return false;
        }
    }

    public void InitSDK()
    {
        // Reads through g_Instance, so this must run after g_Instance is assigned, as Init does.
        m_miniSdk = g_Instance.gameObject.GetComponent<MiniSdk>();
        if (m_miniSdk == null)
        {
            Debug.LogError("ads SDK配置项不存在");
            return;
        }

        // Registering before InitMiniSdk lets SdkCallback receive the Initialized event that sets
        // m_Init.
        m_miniSdk.registerSdkCallback(SdkCallback);
        m_miniSdk.InitMiniSdk();
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    public void _ShowBanner(SDK.MiniSdk.AdPosition adPos = SDK.MiniSdk.AdPosition.BottomCenter)
    {
        // Given isNeedAds, this always logs and returns; past it, CreateBanner starts a load and
        // the BannerLoadedsuccess event shows the banner.
        if ((!m_Init || !isNeedAds))
        {
            Debug.Log("广告还未成功初始化");
            return;
        }

        m_miniSdk.CreateBanner(adPos);
    }

    public void _ShowInterstitialAd(Action onAdClose = null)
    {
        if (!m_Init || !isNeedAds)
        {
            Debug.Log("插屏广告还未成功初始化");
            // The callback runs at once here so the caller is not left waiting.
            onAdClose?.Invoke();
            return;
        }

        // If no interstitial is loaded nothing is shown, yet the callback is still stored below
        // and runs only on a later load-failure or dismiss event.
        if (m_miniSdk.isInterstitialAdLoaded)
        {
            Debug.Log("[插屏广告显示]");
            m_miniSdk.ShowInterstitialAd();
        }

        // Overwrites any earlier pending callback, which then never runs.
        m_OnInterstitialAdClose = onAdClose;
    }

    public void _HideBanner()
    {
        if ((!m_Init || !isNeedAds))
        {
            Debug.Log("广告还未成功初始化");
            // Releases any pending interstitial close callback on this early-return path.
            DoIntersititialAdBack();
            return;
        }

        m_miniSdk.HideBanner();
    }

    public void _ShowRewardedAd(Action<bool> onRewardAdBack = null)
    {
        Utils.DebugLogger.GetInstance().Log("ThirdPartAds _ShowRewardedAd m_Init: " + m_Init.ToString());

        // Unlike the banner and interstitial paths, this check ignores isNeedAds.
        if (!m_Init)
        {
            LogWarp.LogError("ThirdPartAds _ShowRewardedAd 广告还未成功初始化");
            onRewardAdBack?.Invoke(false);
            return;
        }
        Utils.DebugLogger.GetInstance().Log("UIWaitAd.isWaitLoadingAd: " + UIWaitAd.isWaitLoadingAd.ToString());
        // While the waiting page is up, a second request returns without calling back, so its
        // onRewardAdBack is dropped.
        if (UIWaitAd.isWaitLoadingAd)
        {
            LogWarp.LogError("ThirdPartAds _ShowRewardedAd [广告等待界面显示中]");
            Utils.DebugLogger.GetInstance().Log("[广告等待界面显示中]");
            return;
        }
        // Clears a callback left from an earlier request so a late SDK event cannot reach it.
        rewardedAdFinish = null;

        if (m_miniSdk.isRewardedAdLoaded)
        {
            Utils.DebugLogger.GetInstance().Log("11111111111111");
            LogWarp.LogError("ThirdPartAds _ShowRewardedAd isRewardedAdLoaded");
            m_miniSdk.ShowRewardedVideo();
            // SdkCallback later hands this true on a reward event or false on close or play
            // failure, then clears it.
            rewardedAdFinish = onRewardAdBack;
        }
        else
        {
            LogWarp.LogError("ThirdPartAds _ShowRewardedAd !isRewardedAdLoaded");
            StartCoroutine(WaittingAdUpdate(onRewardAdBack));
        }
    }

    /// <summary>
    /// Adds Time.deltaTime once per frame until WaitingUITime plus 2 seconds pass; e.g. with
    /// WaitingUITime 3 it polls for about 5 seconds.
    /// </summary>
    System.Collections.IEnumerator WaittingAdUpdate(Action<bool> cb)
    {
        PageMgr.ShowPage<UIWaitAd>();
        Utils.DebugLogger.GetInstance().Log("[广告等待界面Open]");
        LogWarp.LogError("ThirdPartAds WaittingAdUpdate [广告等待界面Open]");
        float time = 0;
        bool isAdLoaded = false;

        while (time < Config.globalConfig.getInstace().WaitingUITime + 2)
        {
            time += Time.deltaTime;

            // 等待广告加载过程中，加载上广告就及时退出
            if (m_miniSdk.isRewardedAdLoaded)
            {
                LogWarp.LogError("ThirdPartAds WaittingAdUpdate [广告加载完成]");
                isAdLoaded = true;
                // Pushes time past any limit so the loop ends after this frame's yield.
                time = 9999999f;
            }

            yield return null;
        }

        if (!isAdLoaded)
        {
            // On timeout the page is told to hide and show its text, and the caller gets false.
            PageMgr.GetPage<UIWaitAd>().HideAndShowText();
            // No video loaded in time: the caller is told it failed.
            cb?.Invoke(false);
        }
        else
        {
            // Stored before showing so the reward or close event that follows can find it.
            rewardedAdFinish = cb;
            LogWarp.LogError("ThirdPartAds WaittingAdUpdate ShowRewardedVideo");
            m_miniSdk.ShowRewardedVideo();
            PageMgr.GetPage<UIWaitAd>().Hide();
            Debug.Log("[广告等待界面Close]");
        }
    }

    /// <summary>
    /// Handles every SDK event; each rewarded-result case nulls rewardedAdFinish after invoking it,
    /// so a request is answered at most once.
    /// </summary>
    void SdkCallback(MiniSdk.SdkEventType sdkEventType)
    {
        Utils.DebugLogger.GetInstance().Log("小游戏SDK 回调: " + sdkEventType);
        LogWarp.Log("小游戏SDK 回调:" + sdkEventType.ToString());

        switch (sdkEventType)
        {
            case MiniSdk.SdkEventType.Initialized:

                m_Init = true;
                // Preloading right after init lets isRewardedAdLoaded be true on the first
                // request.
                m_miniSdk.RequestRewardedVideo();

                break;
            case MiniSdk.SdkEventType.BannerLoadedsuccess:

                m_miniSdk.ShowBanner();

                break;
            case MiniSdk.SdkEventType.BannerLoadedFail:

                // A failed banner load at once creates a new bottom-centre banner, so loading
                // retries with no limit.
                m_miniSdk.CreateBanner(MiniSdk.AdPosition.BottomCenter);

                break;

            case MiniSdk.SdkEventType.InterstitialLoadedsuccess:

                Debug.Log("[插屏广告加载成功] InterstitialLoadedsuccess");

                break;
            case MiniSdk.SdkEventType.InterstitialLoadedFailed:

                Utils.DebugLogger.GetInstance().Log("[插屏广告加载失败] InterstitialLoadedFailed");
                // A failed interstitial load also releases the pending close callback.
                DoIntersititialAdBack();

                break;
            case MiniSdk.SdkEventType.InterstitialDismissed:

                DoIntersititialAdBack();

                break;


            case MiniSdk.SdkEventType.RewardedVideoLoadedsuccess:
                Utils.DebugLogger.GetInstance().Log("[广告加载成功] RewardedVideoLoadedsuccess");
                break;
            case MiniSdk.SdkEventType.RewardedVideoLoadedFailed:
                Utils.DebugLogger.GetInstance().Log("[广告] RewardedVideoLoadedFailed");
                // Requests another video on each load failure, again with no limit.
                m_miniSdk.RequestRewardedVideo();
                break;
            case MiniSdk.SdkEventType.RewardedVideoPlayFailed:
                Utils.DebugLogger.GetInstance().Log("[广告加载失败，重新加载]");
                // Requests a new video before reporting false to any pending callback.
                m_miniSdk.RequestRewardedVideo();
                // The waiting caller is told the video did not play.
                if (rewardedAdFinish != null)
                {
                    rewardedAdFinish(false);
                    rewardedAdFinish = null;
                }
                break;
            case MiniSdk.SdkEventType.RewardedVideoReward:
            // Both reward event kinds share this branch; PlayVideoComplete is raised only when a
            // callback is pending.
            case MiniSdk.SdkEventType.RewardedVideoReceivedReward:
                Utils.DebugLogger.GetInstance().Log("[广告] RewardedVideoReceivedReward");
                if (rewardedAdFinish != null)
                {
                    rewardedAdFinish(true);
                    GameEvents.uiEvent.PlayVideoComplete();
                    rewardedAdFinish = null;
                }
                break;
            case MiniSdk.SdkEventType.RewardedVideoClosed:
                // If the reward event came first, rewardedAdFinish is already null and this adds
                // nothing, so a watched video stays reported as true.
                m_miniSdk.RequestRewardedVideo();
                Utils.DebugLogger.GetInstance().Log("[广告] RewardedVideoClosed");
                if (rewardedAdFinish != null)
                {
                    rewardedAdFinish(false);
                    rewardedAdFinish = null;
                }
                break;
            case MiniSdk.SdkEventType.InterstitialShown:

                break;
            case MiniSdk.SdkEventType.RewardedVideoShown:

                break;
            default:
                break;
        }
    }


    /// <summary>
    /// A second call finds the field null and does nothing.
    /// </summary>
    private void DoIntersititialAdBack()
    {
        if (m_OnInterstitialAdClose != null)
        {
            m_OnInterstitialAdClose.Invoke();
            m_OnInterstitialAdClose = null;
        }
    }

    /// <summary>
    /// Single pending rewarded-result callback shared by _ShowRewardedAd, WaittingAdUpdate and
    /// SdkCallback.
    /// </summary>
    Action<bool> rewardedAdFinish;
}

/// <summary>
/// Sends each named game event to both TalkingDataGA and AppLog.
/// </summary>
public class ThirdPartEventTool
{
    static bool IsEventInit = false;
    const string szEventID = "YOUR_EVENT_ID";
    const string szAppleID = "YOUR_APPLE_ID";


    /// <summary>
    /// Nothing here adds entries, so every event goes out with empty parameters.
    /// </summary>
    static Dictionary<string, string> appLogParams = new Dictionary<string, string>();
    static Dictionary<string, object> talkingDataParams = new Dictionary<string, object>();
   
    public static void Init(Transform trans = null)
    {

        // Init also sends the EnterGame event right away.
        IsEventInit = true;
        AppLog.Init();
        UnitEnterGame();
    }
    public static void UnitGunLevel(int Level)
    {
        TalkingDataGA.OnEvent("GunLevel" + Level, talkingDataParams);
        SendEvent("GunLevel" + Level, appLogParams);
    }

    public static void UnitEvent(ThirdPartEventType eType)
    {
        TalkingDataGA.OnEvent(eType.ToString(), talkingDataParams);
        SendEvent(eType.ToString(), appLogParams);
    }


    public static void UnitLevel(int Level, int Stage)
    {
        // Level and stage are joined with a dash, e.g. Level 2, Stage 3 gives level_Start_2-3.
        TalkingDataGA.OnEvent("level_Start_" + Level + "-" + Stage, talkingDataParams);
        SendEvent("level_Start_" + Level + "-" + Stage, appLogParams);
    }
    public static void UnitLevelEnd(int level, int stage, bool isVictory)
    {
        // bool prints as True or False, e.g. level 2, stage 3, a victory gives level_End_2_3_True.
        TalkingDataGA.OnEvent("level_End_" + level + "_" + stage + "_" + isVictory, talkingDataParams);
        SendEvent("level_End_" + level + "_" + stage + "_" + isVictory, appLogParams);
    }

    public static void UnitUseGun(int id)
    {
        TalkingDataGA.OnEvent("Gun" + id, talkingDataParams);
        SendEvent("Gun" + id, appLogParams);
    }
    public static void UnitStartLoading()
    {
        TalkingDataGA.OnEvent("StartLoading", talkingDataParams);
        SendEvent("StartLoading", appLogParams);
    }
    public static void UnitEnterGame()
    {
        TalkingDataGA.OnEvent("EnterGame", talkingDataParams);
        SendEvent("EnterGame", appLogParams);
    }

    public static void UnitWatchAd(string point)
    {
        TalkingDataGA.OnEvent("Ad_Start_" + point, talkingDataParams);
        SendEvent("Ad_Start_" + point, appLogParams);
    }
    public static void UnitWatchAdEnd(string point)
    {
        TalkingDataGA.OnEvent("Ad_End_" + point, talkingDataParams);
        SendEvent("Ad_End_" + point, appLogParams);
    }

    #region 新数据统计改版

    public static void TD_NormalEvent(ThirdPartEventType eventType)
    {
        string eventName = eventType.ToString();
        TalkingDataGA.OnEvent(eventName, talkingDataParams);
        SendEvent(eventName, appLogParams);
    }


    public static void TD_TypeNumberEvent(ThirdPartEventType eventType, int num)
    {
        // Appends the number after an underscore, e.g. an event type X with num 5 gives X_5.
        string eventName = string.Format("{0}_{1}", eventType.ToString(), num);
        TalkingDataGA.OnEvent(eventName, talkingDataParams);
        SendEvent(eventName, appLogParams);
    }
    #endregion

    private static void SendEvent(ThirdPartEventType eType, Dictionary<string, string> paramDict)
    {
        AppLog.OnEvent(eType.ToString(), paramDict);
    }
    private static void SendEvent(string eventName, Dictionary<string, string> paramDict)
    {
        AppLog.OnEvent(eventName, paramDict);
    }
}

/// <summary>
/// Routes ad requests by the runtime platform.
/// </summary>
public class ThirdPartMgr
{
    private static ThirdPartMgr g_Instance = null;
    public static ThirdPartMgr GetInstance()
    {
        // Created on the first call and reused afterwards.
        if (g_Instance == null)
            g_Instance = new ThirdPartMgr();
        return g_Instance;
    }

    public static void ShowRewardedAd(Action<bool> onRewardAdBack = null)
    {
        Debug.Log("ShowRewardedAd " + Application.platform.ToString());
        LogWarp.Log("ShowRewardedAd " + Application.platform.ToString());
        if (Application.platform == RuntimePlatform.Android)
        {
            LogWarp.Log("ThirdPartMgr Android ThirdPartTTAds ShowRewardedAd");
            // Android rewarded ads go to ThirdPartTTAds; iPhone ones go to ThirdPartAds below.
            ThirdPartTTAds.ShowRewardedAd(onRewardAdBack);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ThirdPartAds.ShowRewardedAd(onRewardAdBack);
        }
        else
        {
            // On any other platform, such as the editor, the callback gets true at once with no ad
            // shown.
            onRewardAdBack?.Invoke(true);
        }
    }

    public static void ShowInterstitialAd(Action onAdClose = null)
    {
        // Interstitials go to ThirdPartTTAds whatever the platform.
        ThirdPartTTAds.ShowInterstitialAd(onAdClose);
    }

}

/// <summary>
/// 自建推送
/// </summary>
public class ThirdPartNotifacation : MonoBehaviour
{
    bool isRecivingNotification = false;
    struct SendTokenDesc
    {
        public string opType;
        public string sync;
        public string playerID;
        public string playerName;
        public string gameID;
        public string os;
        public string device;
        public string token;
    }

    struct SendLogOutDesc
    {
        public string opType;
        public string sync;
        public string playerID;
        public string score;
        public string GameID;
        public string gains;
        public string currentTime;
        public string isSign;
    }

    static ThirdPartNotifacation g_Notice = null;
    const string m_cfg_TestTokenUrl = "https://test-mini.game-service.example/miniGameFB/option.do";
    const string m_cfg_TokenUrl = "https://mini.game-service.example/miniGameFB/option.do";

    const string m_cfg_CNTokenUrl = "https://appgame.game-service.example/miniGameFB/option.do";
    const string m_cfg_TestCNTokenUrl = "https://test-appgame.game-service.example/miniGameFB/option.do";


    static string cfg_TokenUrl = null;
    bool tokenSent = true;

    public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
    }
    public static void CleanNotification()
    {
    }


    public static void RegNotification(Transform trans = null)
    {
        // Only the first call with a non-null Transform sets g_Notice; with a null trans it stays
        // null, so a later call can still register.
        if (g_Notice != null)
        {
            Debug.LogWarning("已经注册过了");
            return;
        }

        if (trans != null)
        {
            g_Notice = trans.gameObject.AddMissingComponent<ThirdPartNotifacation>();
        }
    }

    public static void ReportTurnTableLastTime(bool isSignin, string gains,
            Action<WWW> SuccessCallback = null, Action<string> ErrorCallBack = null)
    {
    }
    void Start()
    {
    }
    public static string GetCurTimeStr()
    {
        DateTime d = DateTime.Now;
        // Uses local time and pads each part but the year to two digits, e.g. 9:05:03 becomes
        // 09:05:03.
        return string.Format("{0}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}",
            d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
    }

    static void OnHttpBack(WWW www)
    {
        // Without country in the response, StorageTool.g_Country keeps its value; with it, any
        // text containing 中国 sets 中国 and any other sets 其他.
        if (www.text.Contains("country"))
        {
            if (www.text.Contains("中国"))
            {
                StorageTool.g_Country = "中国";
            }
            else
            {
                StorageTool.g_Country = "其他";
            }
        }
        Debug.Log("Http Back:" + www.text);
    }

    private static void OnHttpFail(string error)
    {
        Debug.Log("Http fail" + error);
    }
}
