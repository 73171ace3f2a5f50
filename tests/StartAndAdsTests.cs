/*
 * Covers loading a save through login and the rewarded-ad flow behind the speed-up page, asserting
 * the order of SDK events and log lines. SpeedupAd runs the login scene as the given platform,
 * opens the speed-up page, runs the commands, and prints the remaining time at the end.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartAndAdsTests
{
    const string Speed = "UIRoot/Fixed/UiSpeedup(Clone)/Image/";
    const string Video = "click " + Speed + "buttons/videobutton";
    static readonly string Saved = PlayerRun.SavePastGuide(null);

    static string SpeedupAd(RuntimePlatform platform, params string[] commands) =>
        PlayerRun.Run("loginScene", Saved, platform, new[] { "wait 1", "click UIRoot/Fixed/UIMainMenu_new(Clone)/midNode/bottom_btns/btn_speed" }
            .Concat(commands).Concat(new[] { "tree " + Speed + "num", "quit" }).ToArray());

    static void InOrder(string output, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
            Assert.True((at = output.IndexOf(line, at)) >= 0, line + " missing or out of order in:\n" + output);
    }

    [Fact]
    public void LoginLoadsASavedGameToTheMainMenu()
    {
        string saved = PlayerRun.Run("loginScene", Saved, "wait 2", "tree");
        // Exactly one GameRoot line, so loading did not create a second root.
        Assert.Single(Regex.Matches(saved, "^GameRoot\r?$", RegexOptions.Multiline));
        Assert.Contains("UIMainMenu_new(Clone)", saved);
        Assert.DoesNotContain("first_", saved);
        Assert.DoesNotContain("UIGameLayer", saved);
        InOrder(saved, "Unity2Android.AppLogInit(0, \"qmpy3d\", \"Main\")", "Unity2Android.OnAppLogEvent(\"EnterGame\", \"\")");
    }

    [Fact]
    public void IPhoneAdGrantsAfterTheSdkEventsAndWaitsForAVideoStillLoading()
    {
        // The first video is granted after it is shown and rewarded, raising the time to 02:28.
        // The next two clicks come while a video is still loading, so a wait page appears and the
        // grant follows the load message. The pop-up layer is empty before the final grant.
        string output = SpeedupAd(RuntimePlatform.IPhonePlayer, Video, "wait 1", "tree " + Speed + "num",
            Video, Video, "tree UIRoot/PopUp", "wait 2", "tree UIRoot/PopUp", Video, "wait 1");
        InOrder(output, "MiniSdk event: Initialized", "MiniSdk event: RewardedVideoLoadedsuccess", "> " + Video,
            "MiniSdk event: RewardedVideoShown", "MiniSdk event: RewardedVideoReward", "UISpeedUp.PlayComplete: True",
            "MiniSdk event: RewardedVideoClosed", "num text=\"02:28\"",
            "UIWaitAd(Clone)", "[广告加载完成]", "UISpeedUp.PlayComplete: True", "> tree UIRoot/PopUp\nPopUp\n>",
            "UISpeedUp.PlayComplete: True", "num text=\"07:25\"");
    }

    [Fact]
    public void AndroidWithNoNetworkRefusesTheAdAtOnce()
    {
        // With no network on Android the ad fails straight away and the timer stays at zero.
        string output = SpeedupAd(RuntimePlatform.Android, Video);
        InOrder(output, "> " + Video, "没有网络 NotReachable", "UISpeedUp.PlayComplete: False", "加速广告播放失败", "num text=\"00:00\"");
    }

    [Fact]
    public void TestScreenRewardedButtonRequestsThenShowsAndRequestsAgainAfterClosing()
    {
        // The first press requests a video, the second shows it, and closing it starts the next
        // request.
        string output = PlayerRun.Run("sdkScene", null, "click Canvas/Container/Button_3", "wait 0.2", "click Canvas/Container/Button_3", "wait 0.3");
        InOrder(output, "Button_RewardVideo", "小游戏SDK 回调:RewardedVideoLoadedsuccess", "Button_RewardVideo",
            "小游戏SDK 回调:RewardedVideoShown", "小游戏SDK 回调:RewardedVideoReward", "小游戏SDK 回调:RewardedVideoClosed",
            "小游戏SDK 回调:RewardedVideoLoadedsuccess");
    }
}
