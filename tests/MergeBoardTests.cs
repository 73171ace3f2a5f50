/*
 * Checks the merge board: buying, merging equal levels, swapping and moving, trashing, per-unit
 * income, a profit token, guide steps and restoring a save. Play builds a save past the guide with
 * three unlocked levels and the given money and board. It always ends the script with trees of the
 * board and then the money bar, which Units reads. A board lists one level per slot, with 0 for an
 * empty slot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MergeBoardTests
{
    const string Menu = "UIRoot/Fixed/UIMainMenu_new(Clone)/";
    const string Board = Menu + "midNode/mergeBg/mansNode";
    const string Bar = Menu + "UIMoneyGroup(Clone)";
    const string Buy = "click " + Menu + "midNode/bottom_btns/btn_onekey_buy";

    static string Slot(int i) => Board + "/gunItem" + i;

    static string Play(int[] board, string money, params string[] commands)
    {
        string save = PlayerRun.SavePastGuide(d =>
        {
            d.iMaxLockedGunId = 3;
            d.nOwnMoney = money;
            d.curItemGunId = PlayerRun.Board(board);
        });
        // Printing the board before the bar lets Units cut the board tree at the bar's tree
        // command.
        return PlayerRun.Run("gameScene", save, commands.Concat(new[] { "tree " + Board, "tree " + Bar, "quit" }).ToArray());
    }

    // Slot index -> icon number, as the last tree of the board prints it.
    static Dictionary<int, string> Units(string output)
    {
        string tree = PlayerRun.After(output, "tree " + Board);
        // Only slots showing an icon produce a match, so empty slots are absent from the
        // dictionary. The value is the icon name, "01" for a level-1 unit here.
        return Regex.Matches(tree.Substring(0, tree.IndexOf("> tree " + Bar)), @"gunItem(\d+)\r?\n\s+icon sprite=UIAtlas/man/(\d+)")
            .ToDictionary(m => int.Parse(m.Groups[1].Value), m => m.Groups[2].Value);
    }

    [Fact]
    public void BuyPlacesTheUnitChargesAndRaisesThePrice()
    {
        // One level-1 unit costs 100 of the 20,000, the next buy is priced 107, and the single
        // unit earns 4/s.
        string output = Play(new int[0], "20000", Buy, "wait 1", "tree " + Menu + "midNode/bottom_btns");
        Assert.Equal(new[] { "01" }, Units(output).Values);
        Assert.Contains("moneyText text=\"19,900\"", output);
        Assert.Contains("text_price text=\"107\"", output);
        Assert.Contains("earningsText text=\"4/s\"", output);

        // Twelve level-1 units fill every slot, so buying is refused; in the second run, 50 money
        // is below the 100 price.
        Assert.Contains("titleText(Clone) text=\"合成区域已满\"", Play(Enumerable.Repeat(1, 12).ToArray(), "20000", Buy, "tree UIRoot/PopUp"));
        Assert.Contains("titleText(Clone) text=\"金币不足！\"", Play(new int[0], "50", Buy, "tree UIRoot/PopUp"));
    }

    [Fact]
    public void EqualUnitsMergeAndANewTopLevelOpensTheLevelUpPage()
    {
        // Each drag merges two equal units into the target slot and empties the source: 1+1
        // becomes level 2 in slot 1, and 3+3 becomes level 4 in slot 3. Level 4 is above the three
        // unlocked, so the level-up page opens.
        string output = Play(new[] { 1, 1, 3, 3 }, "20000", "drag " + Slot(0) + " " + Slot(1), "drag " + Slot(2) + " " + Slot(3), "wait 1", "tree UIRoot/Fixed/UiLevelup(Clone)");
        Assert.Equal(new Dictionary<int, string> { [1] = "02", [3] = "04" }, Units(output));
        Assert.Contains("\nUiLevelup(Clone)", output);
    }

    [Fact]
    public void UnequalUnitsSwapAndAUnitMovesIntoAnEmptySlot()
    {
        // Dropping level 2 on level 3 swaps them; the level-2 unit, now in slot 1, then moves into
        // empty slot 2.
        string output = Play(new[] { 2, 3 }, "20000", "drag " + Slot(0) + " " + Slot(1), "drag " + Slot(1) + " " + Slot(2), "wait 1");
        Assert.Equal(new Dictionary<int, string> { [0] = "03", [2] = "02" }, Units(output));
    }

    [Fact]
    public void TrashAsksAndEmptiesTheSlot()
    {
        // Dropping slot 0 on the trash opens a confirm page naming the unit's level. Yes empties
        // that slot and leaves slot 1 alone.
        string output = Play(new[] { 2, 1 }, "20000", "drag " + Slot(0) + " " + Menu + "midNode/bottom_btns/img_trash",
            "tree UIRoot/Fixed/UIDelectGun(Clone)", "click UIRoot/Fixed/UIDelectGun(Clone)/Image/buttons/yesbutton", "wait 1");
        Assert.Contains("gunlv text=\"LV 2\"", output);
        Assert.Equal(new Dictionary<int, string> { [1] = "01" }, Units(output));
    }

    [Fact]
    public void EachUnitPaysItsEarningOncePerCycle()
    {
        // At 5.5 s nothing has been paid yet. By 6.2 s each of the two level-1 units has paid 4
        // once, giving 20,008 and two +$4 labels.
        string output = Play(new[] { 1, 1 }, "20000", "wait 5.5", "tree " + Bar, "wait 0.7", "tree " + Menu + "midNode/mergeBg/showLabel");
        Assert.Contains("moneyText text=\"20,000\"", output);
        Assert.Contains("moneyText text=\"20,008\"", output);
        Assert.Equal(2, Regex.Matches(output, @"Text text=""\+\$4""").Count);
    }

    [Fact]
    public void AProfitTokenRaisesEachPayout()
    {
        string save = PlayerRun.SavePastGuide(d => { d.curItemGunId = PlayerRun.Board(4); d.ActiveTokenBuffs.Add(1); });
        // Exactly one payout lands within 10.2 s: 40 × 1.05 = 42 over 20,000.
        string output = PlayerRun.Run("gameScene", save, "wait 10.2", "tree " + Bar, "quit");
        // Unit 4 earns 40 a cycle; Profit lv.1 adds 5 %.
        Assert.Contains("moneyText text=\"20,042\"", output);
    }

    [Fact]
    public void GuideMergeStepsWithNoPairLeftStillShowTheGuide()
    {
        // Uses Save rather than SavePastGuide and sets the guide step directly, so the guide opens
        // on that step.
        string Guide(int step, int[] board, params string[] commands) => PlayerRun.Run("gameScene",
            PlayerRun.Save(d => { d.iPassStage = 1; d.guideStep = step; d.curItemGunId = PlayerRun.Board(board); }),
            commands.Concat(new[] { "wait 1", "tree UIRoot/PopUp", "quit" }).ToArray());
        const string Cells = "UIRoot/PopUp/UIGuide(Clone)/otherPar/gunItem";

        // Step 4 with levels 1 and 2 has no equal pair, yet the guide text must still appear
        // without an exception.
        string output = Guide(4, new[] { 1, 2 });
        Assert.DoesNotContain("[Exception]", output);
        Assert.Contains("mergeTxt text=\"拖动合成两名相同的角色\"", output);

        // At step 6 the guide's own cells merge the two level-1 units. That leaves levels 2 and 3
        // with no pair, and the next guide text must still show.
        output = Guide(6, new[] { 1, 1, 3 }, "drag " + Cells + "0 " + Cells + "1");
        Assert.DoesNotContain("[Exception]", output);
        Assert.Contains("mergeTxt text=\"保持这个节奏哦\"", output);
    }

    [Fact]
    public void ASavedGameRestoresTheBoardAndTheMoneyBar()
    {
        // Levels 1 and 2 give 13/s, that is 4 plus 9. The gem and energy texts read 0 and 10,
        // since this save does not set them.
        string output = Play(new[] { 1, 0, 2 }, "12345");
        Assert.Equal(new Dictionary<int, string> { [0] = "01", [2] = "02" }, Units(output));
        Assert.Contains("moneyText text=\"12,345\"", output);
        Assert.Contains("earningsText text=\"13/s\"", output);
        Assert.Contains("gemText text=\"0\"", output);
        Assert.Contains("physicText text=\"10\"", output);
    }
}
