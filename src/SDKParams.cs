/*
 * Holds the SDK identifiers for the TD_ and CSJ_ fields, with the Android and iOS ids kept apart.
 * Each field starts from its inline default, shown under Inspector headers. Init replaces all nine
 * fields with values from SDKParamConfig.
 */
using UnityEngine;
using UFrame.Common;
using Config;

/// <summary>
/// SDK初始化参数
/// </summary>
public class SDKParams : Singleton<SDKParams>
{
    /// <summary>
    /// Set on the first Init call, so later calls return at once and never reread the config.
    /// </summary>
    private bool isInit = false;
    public void Init()
    {
        if (isInit) return;
        isInit = true;
        // Only row id 1 is read, so the inline defaults below hold only until Init runs.
        SDKParamCell cell = SDKParamConfig.getInstace().getCell(1);
        TD_appId = cell.TD_appId;
        TD_channelId = cell.TD_channelId;
        CSJ_AdsClassName = cell.CSJ_AdsClassName;
        CSJ_AppIDAndroid = cell.CSJ_AppIDAndroid;
        CSJ_RewardIDAndroid = cell.CSJ_RewardIDAndroid;
        CSJ_FullScreenIDAndroid = cell.CSJ_FullScreenIDAndroid;
        CSJ_AppIDIOS = cell.CSJ_AppIDIOS;
        CSJ_RewardIDIOS = cell.CSJ_RewardIDIOS;
        CSJ_FullScreenIDIOS = cell.CSJ_FullScreenIDIOS;
    }
    [Header("------TalkingData 参数------")]
    [Header("TalkingData AppID")]
    public string TD_appId = "YOUR_TALKINGDATA_APP_ID";
    [Header("TalkingData ChannelID")]
    public string TD_channelId = "TalkingData";
    [Space]
    [Header("------穿山甲视屏参数------")]
    public string CSJ_AdsClassName = "com.quararix.toutiaoads.Ads";
    //------安卓参数------
    [Header("安卓AppID")]
    public string CSJ_AppIDAndroid = "YOUR_CSJ_ANDROID_APP_ID";
    [Header("安卓奖励视屏")]
    public string CSJ_RewardIDAndroid = "YOUR_CSJ_ANDROID_REWARD_ID";
    [Header("安卓全屏")]
    public string CSJ_FullScreenIDAndroid = "YOUR_CSJ_ANDROID_FULLSCREEN_ID";
    //------ios参数------
    [Header("IOS AppID")]
    public string CSJ_AppIDIOS = "YOUR_CSJ_IOS_APP_ID";
    [Header("IOS 奖励视屏")]
    public string CSJ_RewardIDIOS = "YOUR_CSJ_IOS_REWARD_ID";
    [Header("IOS 全屏")]
    public string CSJ_FullScreenIDIOS = "YOUR_CSJ_IOS_FULLSCREEN_ID";

}
