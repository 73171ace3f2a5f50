/*
 * Drives the shop, speed-up, sign-in and settings pages from the main menu and asserts on printed
 * trees, prompts and the audio and vibration log lines. Play starts from a save past the guide
 * with three unlocked unit levels and two level-1 units. It applies the test's own edit last so
 * that the edit can override those values, and it appends quit. Side opens the side panel that
 * holds sign-in and settings.
 */
using System;
using System.Linq;
using Xunit;

public class MenuPagesTests
{
    const string Menu = "UIRoot/Fixed/UIMainMenu_new(Clone)/";
    const string Shop = "UIRoot/Fixed/UIShop(Clone)/";
    const string Speed = "UIRoot/Fixed/UiSpeedup(Clone)/";
    const string Side = "click " + Menu + "expandBg/btn_expand";

    static string Play(Action<PlayerData> edit, params string[] commands)
    {
        string save = PlayerRun.SavePastGuide(d =>
        {
            d.iMaxLockedGunId = 3;
            d.curItemGunId = PlayerRun.Board(1, 1);
            edit(d);
        });
        return PlayerRun.Run("gameScene", save, commands.Concat(new[] { "quit" }).ToArray());
    }

    [Fact]
    public void ShopBuysWithMoneyDiamondsAndCoinTokens()
    {
        // The bar is printed before any purchase, so 30,000 and 3 gems are the starting values. Of
        // the three unit buttons, two succeed and one fails for lack of diamonds.
        string output = Play(d => { d.nOwnMoney = "30000"; d.iOwnDiamond = 3; d.iOwnCoin = 8; },
            "click " + Menu + "midNode/bottom_btns/btn_shop", "tree " + Shop + "UIMoneyGroup(Clone)",
            "click " + Shop + "GunsScrollView/0/shopBtn", "click " + Shop + "GunsScrollView/1/shopBtn",
            "click " + Shop + "GunsScrollView/2/shopBtn", "wait 1", "tree " + Shop + "GunsScrollView/0",
            "click " + Shop + "tabbg/OtherText", "click " + Shop + "OtherScrollView/1/BuyBtn",
            "click " + Shop + "tabbg/GunsText", "tree " + Shop + "GunsScrollView/0", "tree " + Shop + "UIMoneyGroup(Clone)");
        Assert.Contains("moneyText text=\"30,000\"", output);
        Assert.Contains("gemText text=\"3\"", output);
        Assert.Equal(2, output.Split("[Prompt] 购买角色成功").Length - 1);
        Assert.Contains("[Prompt] 钻石不足！", output);
        Assert.Contains("priceText text=\"107\"", output);
        // Only the text after returning to the units tab is checked here: money is 100 lower and
        // diamonds went from 3 to 1.
        string last = PlayerRun.After(output, "click " + Shop + "tabbg/GunsText");
        Assert.Contains("priceText text=\"101\"", last);
        Assert.Contains("moneyText text=\"29,900\"", last);
        Assert.Contains("gemText text=\"1\"", last);
    }

    [Fact]
    public void SpeedUpAddsTimeUpToTheCapDoublesIncomeAndRunsOut()
    {
        // With 3 diamonds the first time purchase succeeds and the second is refused. The timer
        // then reads about two and a half minutes, and income doubles from the 8/s of two level-1
        // units to 16/s.
        string output = Play(d => d.iOwnDiamond = 3, "click " + Menu + "midNode/bottom_btns/btn_speed",
            "click " + Speed + "Image/buttons/diamondbutton", "click " + Speed + "Image/buttons/diamondbutton", "wait 1",
            "tree " + Speed + "Image/num", "tree " + Menu + "midNode/bottom_btns/btn_speed", "tree " + Menu + "UIMoneyGroup(Clone)/moneybg");
        Assert.Contains("[Prompt] 钻石不足！", output);
        Assert.Matches("num text=\"02:2\\d\"", output);
        Assert.Matches("cdText text=\"02:2\\d\"", output);
        Assert.Contains("earningsText text=\"16/s\"", output);

        // 1700 seconds already held plus one more purchase would pass the cap, so the purchase is
        // refused.
        Assert.Contains("[Prompt] 已达最大加速时间上限！", Play(d => { d.iOwnDiamond = 3; d.iOwnSpeedBuffTime = 1700; },
            "click " + Menu + "midNode/bottom_btns/btn_speed", "click " + Speed + "Image/buttons/diamondbutton"));

        // Two seconds of boost run out within the three-second wait, so the timer text is gone and
        // income falls back to 8/s.
        output = Play(d => d.iOwnSpeedBuffTime = 2, "wait 3", "tree " + Menu + "midNode/bottom_btns/btn_speed", "tree " + Menu + "UIMoneyGroup(Clone)/moneybg");
        Assert.DoesNotContain("cdText", output);
        Assert.Contains("earningsText text=\"8/s\"", output);
    }

    [Fact]
    public void SignInPaysTheDaysDiamondsOnceAndTheAdPaysDouble()
    {
        const string Page = "UIRoot/Fixed/UISignIn(Clone)/";
        // Sign-in is reached through the side panel, and the same two clicks reopen it after
        // signing so its state can be printed.
        string[] open = { Side, "click " + Menu + "SidePage/Image/btn_checkin" };
        // Signing in pays 10 diamonds over the starting 5. The reopened page shows three claimed
        // days and an x10 entry.
        string output = Play(d => { d.iOwnDiamond = 5; d.signInDays = 3; },
            open.Concat(new[] { "click " + Page + "baseNode/bottom_btns/signInButton", "wait 1" }).Concat(open)
                .Concat(new[] { "tree " + Page }).ToArray());
        Assert.Contains("gemText text=\"15\"", output);
        Assert.Contains("txt text=\"已签到\"", output);
        Assert.Equal(3, PlayerRun.After(output, "tree").Split("已领取").Length - 1);
        Assert.Contains("num text=\"x10\"", PlayerRun.After(output, "tree"));

        // The double button pays 20 on top of 5, twice what the plain sign-in paid.
        output = Play(d => d.iOwnDiamond = 5, open.Concat(new[] { "click " + Page + "baseNode/bottom_btns/doubleButton", "wait 1",
            "tree " + Menu + "UIMoneyGroup(Clone)/gembg" }).ToArray());
        Assert.Contains("gemText text=\"25\"", output);
    }

    [Fact]
    public void SettingsSwitchOffSoundAndVibrationAndTheSaveKeepsThem()
    {
        const string Page = "UIRoot/Fixed/UISettings(Clone)/Image/";
        // Merging two units is the action used to observe whether sound and vibration fire.
        string merge = "drag " + Menu + "midNode/mergeBg/mansNode/gunItem0 " + Menu + "midNode/mergeBg/mansNode/gunItem1";
        // Both switches are turned off, so the tree shows two settings_close markers and the merge
        // logs neither audio nor vibration.
        string output = Play(d => { }, Side, "click " + Menu + "SidePage/Image/btn_setting",
            "click " + Page + "PlaySoundBox/CtrlBg", "click " + Page + "ShakeBox/CtrlBg", "wait 1", "tree " + Page, merge, "wait 1");
        Assert.Equal(2, output.Split("settings_close").Length - 1);
        Assert.DoesNotContain("[Audio]", PlayerRun.After(output, "click " + Page + "ShakeBox"));
        Assert.DoesNotContain("[Device] vibrate", output);

        // The save already holds both off, so the page opens with two settings_close markers.
        // Turning vibration back on makes the merge vibrate while sound stays silent.
        output = Play(d => { d.isPlaySound = false; d.isShake = false; }, Side, "click " + Menu + "SidePage/Image/btn_setting",
            "tree " + Page, "click " + Page + "ShakeBox/CtrlBg", merge, "wait 1");
        Assert.Equal(2, output.Split("settings_close").Length - 1);
        Assert.Contains("[Device] vibrate", output);
        Assert.DoesNotContain("[Audio]", output);
    }
}
