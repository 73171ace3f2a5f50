/*
 * Drives rewarded and full-screen video ads through an Android SDK object reached by
 * AndroidJavaObject. Static entry points check the network, show a UIMask page and start a timeout
 * countdown. A show on an unloaded ad first requests a load. The SDK then reports back through
 * public methods called from Java by name: a cached callback re-enters the show method with the
 * stored callback, and a show callback closes the mask and marks the ad consumed. Each ad kind
 * tracks UnLoad, StartLoad and Loaded. Pending callbacks fire at most once, whether from a result,
 * an error or the Update timeout.
 */
using UnityEngine;
using Logger;
using System;

public class ThirdPartTTAds : MonoBehaviour
{
    /// <summary>
    /// Created once by Init under the given parent. Without it, the static show methods report
    /// failure at once.
    /// </summary>
    private static ThirdPartTTAds g_Instance = null;

    /// <summary>
    /// Set only by the verify callback and read and reset on close, so a reward is granted only
    /// when verification arrived before the ad closed.
    /// </summary>
    static bool m_bCanReward = false;

    /// <summary>
    /// Seconds to wait for the SDK. Setting curTime to maxTime starts the countdown in Update, and
    /// 0 means nothing is pending.
    /// </summary>
    static float maxTime = 5f;
    static float curTime = 0;
    /// <summary>
    /// Later calls are ignored once the instance exists.
    /// </summary>
    public static void Init(Transform trans)
    {
        if (g_Instance == null)
        {
            g_Instance = new GameObject(typeof(ThirdPartTTAds).Name).AddMissingComponent<ThirdPartTTAds>();
            g_Instance.transform.parent = trans;
            g_Instance.InitSDKAndroid();
        }
    }

    static TTAdsLoadType m_RewardType = TTAdsLoadType.UnLoad;
    Action m_OnInterstitialAdClose;
    Action<bool> m_OnRewardAdback;

    public static void ShowRewardedAd(Action<bool> onRewardAdBack = null)
    {
        if(!IsNetWorkAvail())
        {
            if (onRewardAdBack != null)
                onRewardAdBack(false);
            return;
        }
        if (g_Instance != null)
        {
            // If no cached or show callback resets curTime within 5 seconds, Update reports false
            // to the pending callback.
            curTime = maxTime;
            PageMgr.ShowPage<UIMask>();
            m_bCanReward = false;
            g_Instance.ShowRewardVideoAndroid(onRewardAdBack);
        }
        else
        {
            if (onRewardAdBack != null)
                onRewardAdBack(false);
        }

    }

    public static void ShowInterstitialAd(Action onAdClose = null)
    {
        if (!IsNetWorkAvail())
        {
            if (onAdClose != null)
                onAdClose();
            return;
        }
        if (g_Instance != null)
        {
            curTime = maxTime;
            PageMgr.ShowPage<UIMask>();
            g_Instance.ShowFullScreenVideoAndroid(onAdClose);
        }
        else
        {
            if (onAdClose != null)
                onAdClose();
        }

    }

    AndroidJavaObject m_Class;

    #region SDK_Android
    public void InitSDKAndroid()
    {
        // Java answers InitSDK through onInitBack, which starts the first reward load.
        m_Class = new AndroidJavaObject(SDKParams.GetInstance().CSJ_AdsClassName);
        if (m_Class != null)
        {
            m_Class.Call("InitSDK", SDKParams.GetInstance().CSJ_AppIDAndroid, SDKParams.GetInstance().CSJ_RewardIDAndroid, SDKParams.GetInstance().CSJ_FullScreenIDAndroid);
        }
    }

    TTAdsLoadType m_FullScreenType;

    /// <summary>
    /// When offline, the state goes back to UnLoad and any pending reward callback gets false.
    /// Otherwise a load is requested only from UnLoad, so a load in progress or an ad already
    /// cached is not requested again.
    /// </summary>
    public void LoadRewardVideoAndroid()
    {
        if (!IsNetWorkAvail())
        {
            m_RewardType = TTAdsLoadType.UnLoad;
            DoRewardAdBack(false,false);
            return;
        }
        if (m_RewardType != TTAdsLoadType.UnLoad)
            return;
        if (m_Class != null)
            m_Class.Call("LoadRewardVideo");
    }

    public void LoadFullScreenVideoAndroid()
    {
        if (!IsNetWorkAvail())
        {
            m_FullScreenType = TTAdsLoadType.UnLoad;
            DoIntersititialAdBack(false);
            return;
        }
        if (m_FullScreenType != TTAdsLoadType.UnLoad)
            return;
        if (m_Class != null)
            m_Class.Call("LoadFullScreenVideo");
    }

    /// <summary>
    /// The callback is stored before loading so onRewardVideoCached can call this method again with
    /// it once the ad is cached. On that second pass the state is no longer UnLoad and the video is
    /// shown.
    /// </summary>
    public void ShowRewardVideoAndroid(Action<bool> onRewardAdBack = null)
    {
        if (m_Class == null || !IsNetWorkAvail())
        {
            if (onRewardAdBack != null)
                onRewardAdBack(false);
            return;
        }

        m_OnRewardAdback = onRewardAdBack;
        if (m_RewardType == TTAdsLoadType.UnLoad)
        {
            LoadRewardVideoAndroid();
        }
        else
        {
            m_Class.Call("ShowRewardVideo");
        }
    }

    public void ShowFullScreenVideoAndroid(Action onAdClose = null)
    {
        if (m_Class == null || !IsNetWorkAvail())
        {
            if (onAdClose != null)
                onAdClose();
            return;
        }
        m_OnInterstitialAdClose = onAdClose;
        if (m_FullScreenType == TTAdsLoadType.UnLoad)
        {
            // The load runs while the state is still UnLoad, which is what it checks for.
            LoadFullScreenVideoAndroid();
            m_FullScreenType = TTAdsLoadType.StartLoad;
        }
        else
        {
            m_Class.Call("ShowFullScreenVideo");
        }
    }

    #endregion


    #region SDK_IOS
    /// <summary>
    /// The iOS methods repeat the Android network and state checks but call no SDK.
    /// </summary>
    public void InitSDKIOS()
    {
    }

    public void LoadRewardVideoIOS()
    {
        if (!IsNetWorkAvail())
        {
            m_RewardType = TTAdsLoadType.UnLoad;
            DoRewardAdBack(false,false);
            return;
        }
        if (m_RewardType != TTAdsLoadType.UnLoad)
            return;
    }

    public void LoadFullScreenVideoIOS()
    {
        if (!IsNetWorkAvail())
        {
            m_FullScreenType = TTAdsLoadType.UnLoad;
            DoIntersititialAdBack(false);
            return;
        }
        if (m_FullScreenType != TTAdsLoadType.UnLoad)
            return;
    }

    public void ShowRewardVideoIOS(Action<bool> onRewardAdBack = null)
    {
        if (!IsNetWorkAvail())
        {
            if (onRewardAdBack != null)
                onRewardAdBack(false);
            return;
        }
        m_OnRewardAdback = onRewardAdBack;
        if (m_RewardType == TTAdsLoadType.UnLoad)
        {
            LoadRewardVideoIOS();
        }
    }

    public void ShowFullScreenVideoIOS(Action onAdClose = null)
    {
        if(!IsNetWorkAvail())
        {
            if (onAdClose != null)
                onAdClose();
            return;
        }
        m_OnInterstitialAdClose = onAdClose;
        if (m_FullScreenType == TTAdsLoadType.UnLoad)
        {
            LoadFullScreenVideoIOS();
        }
    }
    #endregion



    #region CallBack

    //Java调用这个回调返回结果
    public void OnInitBack(string appID, string rewardID, string FullScreenID)
    {
        // Preloads a reward video right after SDK init so the first show can play without waiting
        // for a load.
        LoadRewardVideoAndroid();
    }

    public void onRewardVideoStartLoad(string ID)
    {
        m_RewardType = TTAdsLoadType.StartLoad;
        Logger.LogWarp.Log("onRewardVideoStartLoad");

    }

    public void onRewardVideoError(int Code, string Msg)
    {
        Logger.LogWarp.Log("onRewardVideoError: Code:" + Code + " Msg:" + Msg);
        // Returning to UnLoad makes the next show request a fresh load. Any waiting caller gets
        // false.
        m_RewardType = TTAdsLoadType.UnLoad;
        DoRewardAdBack(false,false);
    }

    public void onRewardVideoCached(string ID)
    {
        Logger.LogWarp.Log("onRewardVideoCached");
        // If a caller is waiting, the show runs again and now plays the cached ad. Otherwise the
        // ad stays Loaded for the next show. Zeroing curTime cancels the timeout.
        m_RewardType = TTAdsLoadType.Loaded;
        if (m_OnRewardAdback != null)
             ShowRewardVideoAndroid(m_OnRewardAdback);
        curTime = 0;
    }

    public void onRewardVideoShow(string ID)
    {
        Logger.LogWarp.Log("onRewardVideoShow");
        // The cached ad is consumed by showing, so the state returns to UnLoad. The mask and
        // timeout end because the ad is now visible.
        m_RewardType = TTAdsLoadType.UnLoad;
        PageMgr.ClosePage<UIMask>();
        curTime = 0;
    }

    public void onRewardVideoBarClick(string ID)
    {
        Logger.LogWarp.Log("onRewardVideoBarClick");
    }

    public void onRewardVideoClose(string ID)
    {
        Logger.LogWarp.Log("onRewardVideoClose");
        // Preloads the next video before reporting whether verification arrived during this one.
        LoadRewardVideoAndroid();
        DoRewardAdBack(m_bCanReward,false);
        m_bCanReward = false;
    }

    public void onRewardVideoComplete(string ID)
    {
        Logger.LogWarp.Log("onRewardVideoComplete");
    }

    public void onRewardVideoPlayError(string ID)
    {
        Logger.LogWarp.Log("onRewardVideoError");
        m_RewardType = TTAdsLoadType.UnLoad;
        DoRewardAdBack(false,true);
    }

    public void onRewardVideoVerify(bool b, int i, string s)
    {
        Logger.LogWarp.Log("onRewardVideoVerify");

        // The three values are not used; the flag alone decides the reward on close.
        m_bCanReward = true;
    }

    public void onFullScreenVideoStartLoad(string ID)
    {
        m_FullScreenType = TTAdsLoadType.StartLoad;
        Logger.LogWarp.Log("onFullScreenVideoStartLoad");
    }

    public void onFullScreenVideoError(int Code, string Msg)
    {
        m_FullScreenType = TTAdsLoadType.UnLoad;
        Logger.LogWarp.Log("onFullScreenVideoError: Code:" + Code + " Msg:" + Msg);
        DoIntersititialAdBack(false);
    }

    public void onFullScreenVideoCached(string ID)
    {
        // Mirrors onRewardVideoCached: a waiting caller triggers the show again, now with the ad
        // Loaded.
        m_FullScreenType = TTAdsLoadType.Loaded;
        if (m_OnInterstitialAdClose != null)
            ShowFullScreenVideoAndroid(m_OnInterstitialAdClose);
        curTime = 0;
    }

    public void onFullScreenVideoShow(string ID)
    {
        Logger.LogWarp.Log("onFullScreenVideoShow");
        PageMgr.ClosePage<UIMask>();
        m_FullScreenType = TTAdsLoadType.UnLoad;
        curTime = 0;
    }

    public void onFullScreenVideoBarClick(string ID)
    {
        Logger.LogWarp.Log("onFullScreenVideoBarClick");
    }

    public void onFullScreenVideoClose(string ID)
    {
        Logger.LogWarp.Log("onFullScreenVideoClose");
        // Requests the next full-screen ad before running the close callback.
        LoadFullScreenVideoAndroid();
        DoIntersititialAdBack(true);
    }

    public void onFullScreenVideoComplete(string ID)
    {
        Logger.LogWarp.Log("onFullScreenVideoComplete");
    }

    public void onFullScreenVideoSkip(string ID)
    {
        Logger.LogWarp.Log("onFullScreenVideoSkip");
        // A skip runs the close callback just as a close does; the callback takes no result.
        DoIntersititialAdBack(false);
    }

    #endregion


    //Java调用这个回调返回结果
    public void onVideoError(string param)
    {
        // Java passes "code|message": "3|timeout" gives code 3 and message "timeout". Fewer than
        // two parts are logged and dropped, and a non-numeric code makes Convert.ToInt32 throw.
        string[] vals = param.Split('|');
        if (vals.Length < 2)
        {
            Logger.LogWarp.Log("onRewardVideoError param error");
            return;
        }

        onRewardVideoError(Convert.ToInt32(vals[0]), vals[1]);
    }

    public void onRewardVerify(string param)
    {
        // Expects "flag|number|text", for example "true|10|coin". Convert.ToBoolean accepts only
        // true or false in any letter case and throws on anything else.
        string[] vals = param.Split('|');
        if (vals.Length < 3)
        {
            Logger.LogWarp.Log("onRewardVideoonVerify param error");
            return;
        }

        bool bResult = false;
        bResult = Convert.ToBoolean(vals[0]) ? true : false;
        onRewardVideoVerify(bResult, Convert.ToInt32(vals[1]), vals[2]);
    }

    public void onFullScreenError(string param)
    {
        string[] vals = param.Split('|');
        if (vals.Length < 2)
        {
            Logger.LogWarp.Log("onRewardVideoError param error");
            return;
        }

        onFullScreenVideoError(Convert.ToInt32(vals[0]), vals[1]);
    }

    public void onInitBack(string param)
    {
        // Expects "appId|rewardId|fullScreenId". Fewer than three parts are logged and ignored, so
        // no first load starts.
        string[] vals = param.Split('|');
        if (vals.Length < 3)
        {
            Logger.LogWarp.Log("onInitBack: param error");
            return;
        }

        OnInitBack(vals[0], vals[1], vals[2]);
    }

    /// <summary>
    /// The callback is nulled after its one call, so a later error, close or timeout cannot run it
    /// again. The mask is closed only when a callback was pending.
    /// </summary>
    void DoIntersititialAdBack(bool result)
    {
        if (m_OnInterstitialAdClose != null)
        {
            PageMgr.ClosePage<UIMask>();
            m_OnInterstitialAdClose();
            m_OnInterstitialAdClose = null;
        }
    }
    void DoRewardAdBack(bool result,bool isPlayError = false)
    {
        if (m_OnRewardAdback != null)
        {
            PageMgr.ClosePage<UIMask>();
            m_OnRewardAdback(result);
            m_OnRewardAdback = null;
        }
    }

   /// <summary>
   /// With curTime at 5 and frames of 0.02 s, about 250 frames pass before the value crosses zero.
   /// It is then clamped to 0 and both pending callbacks fail.
   /// </summary>
   void Update()
    {
        if (curTime > 0)
        {
            curTime -= Time.deltaTime;

            if (curTime <= 0)
            {
                curTime = 0;
                DoRewardAdBack(false);
                DoIntersititialAdBack(false);
            }
        }
    }

    public static bool IsNetWorkAvail()
    {
        // Any reachability other than NotReachable counts as available; only the device's network
        // state is checked.
        bool isAvail = !Application.internetReachability.Equals(NetworkReachability.NotReachable);
        if (!isAvail)
        {
            LogWarp.LogError("没有网络 " + Application.internetReachability);
        }
        return isAvail;
    }

    public static TTAdsLoadType CurRewardType
    {
        get
        {
            return m_RewardType;
        }
    }

    void OnApplicationFocus(bool focus)
    {
        // On regaining focus with no reward ad loading or loaded, any mask left on screen is
        // closed.
        if (focus && m_RewardType == TTAdsLoadType.UnLoad)
        {
            PageMgr.ClosePage<UIMask>();
        }
    }
}
