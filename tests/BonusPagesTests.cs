/*
 * Checks the game's bonus pages end to end. Each test builds a save with a chosen board and player
 * data, then drives the game scene through PlayerRun with click, tree and wait commands, and reads
 * the printed output. Tree dumps print nodes with their text values. Texts gathers every text of a
 * named node in print order, so tests usually take the first or last one, and Number turns a text
 * into an integer. Where a prize is random, the result is checked against every allowed outcome.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class BonusPagesTests
{
    /// <summary>
    /// Scene paths for the click and tree commands. Board holds the unit slots (gunItemN). Bar is
    /// usually dumped last, so its texts are the final values the tests read.
    /// </summary>
    const string Menu = "UIRoot/Fixed/UIMainMenu_new(Clone)/";
    const string Board = Menu + "midNode/mergeBg/mansNode";
    const string Bar = Menu + "UIMoneyGroup(Clone)";

    /// <summary>
    /// Board turns the int array into the save's curItemGunId, and edit then changes any other
    /// field. "quit" is always added as the last command.
    /// </summary>
    static string Play(int[] board, Action<PlayerData> edit, params string[] commands)
    {
        string save = PlayerRun.SavePastGuide(d =>
        {
            d.curItemGunId = PlayerRun.Board(board);
            edit(d);
        });
        return PlayerRun.Run("gameScene", save, commands.Append("quit").ToArray());
    }

    /// <summary>
    /// node goes into the regex pattern unescaped. Every match is returned in output order, one per
    /// dump of that node, so a node that is never printed gives an empty array.
    /// </summary>
    static string[] Texts(string output, string node) =>
        Regex.Matches(output, node + " text=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Every non-digit is dropped before parsing, so "40/s" gives 40. A text with no digit at all
    /// throws FormatException.
    /// </summary>
    static int Number(string text) => int.Parse(Regex.Replace(text, "[^0-9]", ""));

    [Fact]
    public void LotterySpinShowsTheSpinsOwnedAndPaysAPrize()
    {
        const string Slot = "UIRoot/Fixed/UISlotLayer(Clone)/buttons";
        // With slotMoney 2, the spin count reads "2" before the spin and "1" after it. physical 3
        // is the energy that the prize changes.
        string output = Play(new int[0], d => { d.slotMoney = 2; d.physical = 3; }, "click " + Menu + "midNode/btn_lottery",
            "tree " + Slot, "click " + Slot + "/btn_coin_slot", "tree " + Slot, "wait 6", "tree " + Slot, "tree " + Bar);
        string[] spins = Texts(output, "text_coin_num");
        Assert.Equal(new[] { "2", "1" }, spins.Take(2));
        // After the prize prompt, energy/spins reads 5/1 or 8/1 when 2 or 5 energy is added to 3.
        // It reads 3/2 when the spin comes back.
        Assert.Contains("[Prompt] 恭喜中奖啦！", output);
        // The first spin always wins: energy x2 or x5, or one spin.
        Assert.Contains(Texts(output, "physicText").Last() + "/" + spins.Last(), new[] { "5/1", "8/1", "3/2" });
    }

    [Fact]
    public void UfoGivesItsBonusAndFliesOutWhenIgnored()
    {
        const string Ufo = "UIRoot/Fixed/UIUFOBonus(Clone)/Image/";
        // The board has two level-1 units and the player has 5 diamonds. The diamond button costs
        // 3, which leaves the 2 checked below.
        string output = Play(new[] { 1, 1 }, d => d.iOwnDiamond = 5, "click " + Menu + "ufoNode/ufoImg", "tree " + Ufo + "Desc",
            "click " + Ufo + "buttons/diamondbutton", "wait 1", "tree " + Menu + "ufoNode", "tree " + Menu + "GoldEffect", "tree " + Board, "tree " + Bar);
        Assert.Contains("ufoNode (inactive)", output);
        Assert.Equal("2", Texts(output, "gemText").Last());
        // The bonus is random. A five-times-earnings text means 8/s becomes 40/s with the gold
        // effect shown. Any other bonus is checked as four boxes on the board.
        if (output.Contains("60秒内收益翻五倍"))
        {
            Assert.Contains("gun_gold", output);
            Assert.Equal("40/s", Texts(output, "earningsText").Last());
        }
        else
        {
            // Counts lines that hold only an indented box node, with or without a carriage return.
            Assert.Equal(4, Regex.Matches(output, @"\n +box\r?\n").Count);
        }

        // Without a click, the UFO is shown at start, gone after 40 s, and back after 95 s in
        // total.
        output = Play(new int[0], d => { }, "tree " + Menu + "ufoNode", "wait 40", "tree " + Menu + "ufoNode", "wait 55", "tree " + Menu + "ufoNode");
        // Group 2 is "ufoImg" when that child follows the node line. It is empty when it does not,
        // as for the inactive node.
        Assert.Equal(new[] { "ufoImg", "", "ufoImg" }, Regex.Matches(output, @"\nufoNode( \(inactive\))?\r?\n *(ufoImg)?").Select(m => m.Groups[2].Value));
    }

    [Fact]
    public void OfflineEarningsAreCollectedOrMultipliedByAdOrDiamonds()
    {
        const string Offline = "UIRoot/Fixed/UIOffline(Clone)/Image/";
        // Each button comes with its payout multiple and the gems left from 10. Close pays the
        // revenue once, the video pays three times for free, and diamonds pay four times for 5
        // gems.
        foreach (var (button, times, gems) in new[] { ("closebutton", 1, "10"), ("buttons/videobutton", 3, "10"), ("buttons/diamondbutton", 4, "5") })
        {
            string output = Play(new[] { 1, 1 }, d => { d.iOwnDiamond = 10; d._LastOffLineTime = DateTime.Now.AddMinutes(-10).Ticks; },
                "tree " + Offline + "num", "click " + Offline + button, "wait 1", "tree " + Bar);
            // Two units earn 8/s; the first hour pays half: 8 x 60 x 10 x 50%.
            int revenue = Number(Texts(output, "num").Single());
            // 2400 is the exact figure. The extra 50 allows a slightly longer offline span, since
            // the clock keeps running after the save is made.
            Assert.InRange(revenue, 2400, 2450);
            // Money must end at 20000 plus times × revenue, within 3 either way.
            Assert.InRange(Number(Texts(output, "moneyText").Last()) - 20000 - times * revenue, -3, 3);
            Assert.Equal(gems, Texts(output, "gemText").Last());
        }

        // 100 offline upgrades add 10 %.
        string raised = Play(new[] { 1, 1 }, d => { d.PowerUpNum[5] = 100; d._LastOffLineTime = DateTime.Now.AddMinutes(-10).Ticks; }, "tree " + Offline + "num");
        // The same window raised by 10 %: 2400 × 1.1 = 2640 and 2450 × 1.1 = 2695.
        Assert.InRange(Number(Texts(raised, "num").Single()), 2640, 2695);
    }

    [Fact]
    public void AFreeUnitDropsInABoxEveryTwentySecondsAfterTheTutorial()
    {
        // full holds eleven level-3 units, and the free box is expected in slot gunItem11.
        const string Free = Board + "/gunItem11";
        int[] full = Enumerable.Repeat(3, 11).ToArray();
        // Carriage returns are stripped so that the \n patterns below match.
        string output = Play(full, d => { }, "wait 19", "tree " + Free, "wait 2", "tree " + Free, "click " + Free + "/box", "tree " + Free).Replace("\r", "");
        // At 19 s the slot prints no child, so the next line is the echoed wait command.
        Assert.Contains("gunItem11\n> wait 2\n", output);
        // By 21 s a box child has appeared. Clicking it shows sprite man/01.
        Assert.Contains("gunItem11\n  box\n", output);
        Assert.Contains("gunItem11\n  icon sprite=UIAtlas/man/01", output);

        // With iPassStage 2 and guideStep 7, no box drops within 21 s.
        output = Play(full, d => { d.iPassStage = 2; d.guideStep = 7; }, "wait 21", "tree " + Free);
        Assert.DoesNotContain("box", output);
    }

    [Fact]
    public void GunLevelUpOfferRaisesTheBoughtUnitForDiamonds()
    {
        const string Page = "UIRoot/PopUp/Uigunlevelup(Clone)/Image/";
        // Dear prices on units 2-5 make unit 1 the buy; 4 levels under the lock id it is offered a raise of 3 at 70%.
        string output = Play(new int[0], d => { d.iMaxLockedGunId = 9; d.iOwnDiamond = 10; for (int i = 1; i < 5; i++) d.buyGunsNum[i] = 60; },
            Enumerable.Repeat("click " + Menu + "midNode/bottom_btns/btn_onekey_buy", 8)
                .Concat(new[] { "tree " + Page, "click " + Page + "buttons/diamondbutton", "wait 1", "tree " + Board, "tree " + Bar }).ToArray());
        // The offer raises Lv1 to Lv4 and costs 3 of the 10 diamonds.
        Assert.Equal(new[] { "Lv1", "Lv4" }, Texts(output, "gunlv"));
        Assert.Equal("7", Texts(output, "gemText").Last());
        Assert.Equal("68/s", Texts(output, "earningsText").Last());
        string board = PlayerRun.After(output, "tree " + Board);
        // One unit became man/04, and the other seven of the eight bought stay man/01.
        Assert.Single(Regex.Matches(board, "man/04"));
        Assert.Equal(7, Regex.Matches(board, "man/01").Count);
    }
}
