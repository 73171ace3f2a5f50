/*
 * Plays the idiom stage through PlayerRun.Run, which takes a scene, an optional save and a script
 * of click, wait and tree commands, then asserts on the printed trees and prompts. NewGame starts
 * from the login scene with no save, so stage 1 and its guide appear. Saved starts the game scene
 * from a save past the guide with a chosen energy value. Tree and Right cut a single printed tree
 * out of the output so that counts do not pick up other trees.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class IdiomStageTests
{
    const string Page = "UIRoot/Fixed/UIGameLayer(Clone)/";
    const string Matrix = Page + "matrix";
    const string Help = "click " + Page + "btn_help";
    const string Start = "click UIRoot/Fixed/UIMainMenu_new(Clone)/midNode/mergeBg/btn_startGame";

    // Stage 1 tutorial tiles in fixed order: 0 海, 1 山, 2 水.
    static string Tile(int i) => "click " + Page + "answerArea/AnswerCellUnit(Clone)(Clone)[" + i + "]";
    /// <summary>
    /// The matrix is nine cells wide and numbered row by row, so Cell(3, 4) is child 4 * 9 + 3 =
    /// 39.
    /// </summary>
    static string Cell(int x, int y) => "click " + Matrix + "/CellUnit(Clone)(Clone)[" + (y * 9 + x) + "]/bgImg1";

    /// <summary>
    /// One second passes before the script runs, and quit always ends it.
    /// </summary>
    static string NewGame(params string[] commands) => PlayerRun.Run("loginScene", null, new[] { "wait 1" }.Concat(commands).Append("quit").ToArray());

    static string Saved(int physical, params string[] commands)
    {
        string save = PlayerRun.SavePastGuide(d => d.physical = physical);
        return PlayerRun.Run("gameScene", save, new[] { "wait 1" }.Concat(commands).Append("quit").ToArray());
    }

    // What the last "tree <path>" printed.
    static string Tree(string output, string path)
    {
        string tree = PlayerRun.After(output, "tree " + path + "\n");
        // Appending the prompt marker guarantees IndexOf finds an end, so a tree printed last is
        // taken whole; otherwise the text stops where the next command prompt begins.
        return tree.Substring(0, (tree + "\n> ").IndexOf("\n> "));
    }

    /// <summary>
    /// Counts bgImg2 children in the matrix tree: the solving tests expect seven and the
    /// wrong-order test expects none.
    /// </summary>
    static int Right(string output) => Regex.Matches(Tree(output, Matrix), "bgImg2").Count;

    [Fact]
    public void NewGameOpensStageOneWithThreeTilesAndTheGuide()
    {
        string output = NewGame("tree UIRoot");
        Assert.Contains("textStageLevel text=\"第1关\"", output);
        Assert.Matches("wordTxt text=\"海\"\\s+AnswerCellUnit\\S+\\s+wordTxt text=\"山\"\\s+AnswerCellUnit\\S+\\s+wordTxt text=\"水\"", output);
        Assert.Contains("Text text=\"点击“山”字补全成语\"", output);
        Assert.Matches("focusImg\\s+bgImg1\\s+wordTxt text=\"\"\\s+CellUnit\\S+\\s+bgImg0\\s+wordTxt text=\"涉\"", output);
    }

    [Fact]
    public void PlacedWordGoesBackOnTapAndWrongWordsAreNotAccepted()
    {
        // Tile 1 fills the focused cell, and tapping cell (3, 4) hands the word back. The three
        // tiles then go in as 海, 山, 水, an order that leaves no cell right, so no clear page opens.
        string output = NewGame(Tile(1), "wait 1", "tree UIRoot", Cell(3, 4), "wait 1", "tree " + Page + "answerArea",
            Tile(0), "wait 1", Tile(1), "wait 1", Tile(2), "wait 3", "tree " + Matrix, "tree UIRoot/Fixed");
        Assert.Contains("Text text=\"点击已填字可以将其撤回\"", output);
        Assert.Equal(3, Regex.Matches(Tree(output, Page + "answerArea"), "AnswerCellUnit").Count);
        Assert.Equal(0, Right(output));
        Assert.DoesNotContain("UILevelClear", output);
    }

    [Fact]
    public void HintTakesTheWordBackFromAWrongCellIntoTheFocusedOne()
    {
        // 海 goes into 山's focused cell; the focus moves on to 海's own cell.
        string output = NewGame(Tile(0), "wait 1", Help, "wait 2", "tree " + Matrix, "tree " + Page + "btn_help");
        Assert.Equal(new[] { "海", "人", "跋", "", "涉", "", "人" }, Regex.Matches(Tree(output, Matrix), "wordTxt text=\"(.*?)\"").Select(m => m.Groups[1].Value));
        // The help icon turning into the video sprite shows that the one free hint is used up.
        Assert.Contains("icon sprite=UIAtlas/buttons/cy_video3", output);
    }

    [Fact]
    public void SolvingStageOneEndsItAndTheNextStageCostsEnergy()
    {
        // Placing 山, taking it back, then placing 山, 海, 水 solves the stage. Accepting on the clear
        // page returns to the main menu.
        string output = NewGame(Tile(1), "wait 1", Cell(3, 4), "wait 1", Tile(1), "wait 1", Tile(0), "wait 1", Tile(2), "wait 3",
            "tree " + Matrix, "tree UIRoot/Fixed/UILevelClear(Clone)", "click UIRoot/Fixed/UILevelClear(Clone)/base/buttons/acceptbtn", "wait 1", "tree UIRoot/Fixed");
        Assert.Equal(7, Right(output));
        Assert.Contains("stageText text=\"恭喜完成第1关\"", output);
        Assert.Contains("UIMainMenu_new(Clone)", Tree(output, "UIRoot/Fixed"));

        // A save with 10 energy shows 9 after Start, so entering a stage costs one energy.
        output = Saved(10, Start, "tree UIRoot/Fixed/UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/physicbg", "wait 2", "tree " + Page + "head");
        Assert.Contains("physicText text=\"9\"", output);
        Assert.Contains("textStageLevel text=\"第2关\"", output);
    }

    [Fact]
    public void HintFillsTheFocusedCellFreeThenByAdAndNeedsAFocus()
    {
        // The first hint is free and switches the button to video; the next two each play an ad,
        // logged as PlayComplete: True, after which all seven cells are right. The last hint, with
        // no cell focused, raises the prompt.
        string output = Saved(10, Start, "wait 2", Help, "wait 1", "tree " + Page + "btn_help", Help, "wait 1", Help, "wait 3",
            "tree " + Matrix, Help, "tree UIRoot/PopUp");
        Assert.Contains("icon sprite=UIAtlas/buttons/cy_video3", output);
        Assert.Equal(2, Regex.Matches(output, "PlayComplete: True").Count);
        Assert.Equal(7, Right(output));
        Assert.Contains("titleText(Clone) text=\"请选中一个字块！\"", output);
    }

    [Fact]
    public void AcceptingAStageRewardShowsTheNewMoneyAtOnce()
    {
        const string Bar = "UIRoot/Fixed/UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/moneybg";
        string save = PlayerRun.SavePastGuide(d => d.curItemGunId = PlayerRun.Board(1, 1, 1));
        string output = PlayerRun.Run("gameScene", save, "wait 1", Start, "wait 2", Help, "wait 1", Help, "wait 1", Help, "wait 3",
            "click UIRoot/Fixed/UILevelClear(Clone)/base/buttons/acceptbtn", "tree " + Bar, "quit");
        // 20,000, one payout of the three units during the stage, and the reward 720.
        Assert.Contains("moneyText text=\"20,732\"", PlayerRun.After(output, "tree " + Bar));
    }

    [Fact]
    public void NoEnergyOpensThePageWhoseAdGivesFour()
    {
        // With zero energy, Start opens the energy page instead of the stage; its ad button grants
        // four energy and closes the page.
        string output = Saved(0, Start, "wait 1", "tree UIRoot/Fixed/UIEnergyNotEnough(Clone)",
            "click UIRoot/Fixed/UIEnergyNotEnough(Clone)/img_bgframe/btn_get_energy_ad", "wait 1", "tree UIRoot/Fixed");
        Assert.Contains("\nUIEnergyNotEnough(Clone)", output);
        Assert.Contains("physicText text=\"4\"", Tree(output, "UIRoot/Fixed"));
        Assert.DoesNotContain("UIEnergyNotEnough", Tree(output, "UIRoot/Fixed"));
    }
}
