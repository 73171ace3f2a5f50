/*
 * Tests the stage editor's grid helpers, the layout templates, and the editor pages that generate,
 * save, list and delete stage files. The grid is nine cells wide with cell index y * 9 + x, and a
 * down idiom lowers y by one row per word, so (2, 6) down covers 56, 47, 38, 29. Layout rebuilds
 * template 1 by hand with idioms filled in, and each zone lists word positions left blank.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Game;
using UnityEngine;
using Xunit;

public class StageEditorTests
{
    /// <summary>
    /// Orient 0 runs across and 1 runs down; zone holds word indices within the idiom.
    /// </summary>
    static LayoutIdiomItem Item(string idiom, int x, int y, int orient, params int[] zone) =>
        new LayoutIdiomItem { idiom = idiom, startPos = new Vector2(x, y), orient = orient, wordsZone = zone.ToList() };

    // Template 1 filled: across from (2,6), down from its first and last cells; (2,6) and (5,4) blank.
    static List<LayoutIdiomItem> Layout()
    {
        // Word 0 of the across idiom is (2, 6), shared with word 0 of the first down idiom. Word 2
        // of the down idiom from (5, 6) is (5, 4).
        return new List<LayoutIdiomItem> { Item("一心一意", 2, 6, 0, 0), Item("一统天下", 2, 6, 1, 0), Item("意义深长", 5, 6, 1, 2) };
    }

    [Fact]
    public void GridHelpersGoRightAcrossAndDownByLoweringTheRow()
    {
        var layout = Layout();
        Assert.Equal('意', EditorlUtil.getWordInGridPos(layout, new Vector2(5, 6)));
        Assert.Equal('天', EditorlUtil.getWordInGridPos(layout, new Vector2(2, 4)));
        Assert.Equal('\0', EditorlUtil.getWordInGridPos(layout, new Vector2(3, 5)));
        // (2, 6) starts both the across idiom and the first down one, so two idioms pass through
        // it.
        Assert.Equal(2, EditorlUtil.getPassByIdiomsCount(layout, new Vector2(2, 6)));
        Assert.Equal(3, EditorlUtil.getIdiomIndexWithGridPos(layout[2], new Vector2(5, 3)));
        // A cell that is word 2 of a down idiom has its start two rows up, so (3, 4) gives (3, 6).
        // A negative index walks forward instead, as the template check uses it.
        Assert.Equal(new Vector2(3, 6), EditorlUtil.getPassByIdiomStartPos(new Vector2(3, 4), 1, 2));
        Assert.Equal(new[] { 56, 47, 38, 29 }, EditorlUtil.getExistWordsInGridPos(layout, layout[1]).Select(w => w.index));
        // x must stay below nine.
        Assert.False(EditorlUtil.isValidMatrixGridPos(9, 0));
        Assert.True(EditorlUtil.isValidStageIdiomLayout(layout));
        layout[1].idiom = "";
        Assert.False(EditorlUtil.isValidStageIdiomLayout(layout));
    }

    [Fact]
    public void TemplatesGiveCrossingIdiomsOnTheGrid()
    {
        LayoutTplUtil.init();
        // Order is zero-based, so -1 and the count itself are out of range and give null.
        Assert.Null(LayoutTplUtil.getTplConfigInOrder(-1));
        Assert.Null(LayoutTplUtil.getTplConfigInOrder(LayoutTplUtil.getTotalTplCount()));
        var first = LayoutTplUtil.getTplStageIdiomLayout(1);
        Assert.Equal(new[] { "(2,6) 0", "(2,6) 1", "(5,6) 1" }, first.Select(i => "(" + i.startPos.x + "," + i.startPos.y + ") " + i.orient));
        // Templates carry only positions and orientations; idioms and zones stay empty until
        // generated.
        Assert.All(first, i => Assert.True(i.idiom == "" && i.wordsZone.Count == 0));
        for (int n = 0; n < LayoutTplUtil.getTotalTplCount(); n++)
        {
            var layout = LayoutTplUtil.convertTplToStageIdiomLayout(LayoutTplUtil.getTplConfigInOrder(n));
            Assert.True(layout.Count >= 3);
            for (int k = 0; k < layout.Count; k++)
            {
                var cells = EditorlUtil.getExistWordsInGridPos(layout, layout[k], true).Select(w => w.index).ToList();
                // Walking word indices 0 to 3 through the negative offset checks that all four
                // cells lie on the grid.
                Assert.All(Enumerable.Range(0, 4), j => Assert.True(EditorlUtil.isValidMatrixGridPos(EditorlUtil.getPassByIdiomStartPos(layout[k].startPos, layout[k].orient, -j))));
                if (k > 0)
                {
                    // Every idiom after the first must cross one placed before it, so each
                    // template forms one connected shape.
                    Assert.Contains(cells, c => EditorlUtil.getPassByIdioms(layout.GetRange(0, k), c).Count > 0);
                }
            }
        }
    }

    const string Page = "UIRoot/Fixed/EditorUIMain(Clone)/";
    const string List = "UIRoot/Fixed/EditorStageManager(Clone)/bgframe/";

    static string StageFile(int n) => EditorlUtil.stageDir + n + ".json";

    [Fact]
    public void TemplateGeneratedAndSavedIsANewStageTheGamePlays()
    {
        // Numbers the new stage one past the last saved number; finally deletes its file whatever
        // the outcome.
        int n = EditorlUtil.getStageNums().Last() + 1;
        try
        {
            // Saving before generating is refused as incomplete. After generating from the start
            // word with 3 idioms and 20 retries, cells 56 (2,6) and 41 (5,4) are clicked to blank
            // them before the second save.
            string log = PlayerRun.Run("editorScene", null, "click UIRoot/Fixed/EditorSelectMode(Clone)/btn_tpl",
                "click UIRoot/Fixed/EditorTplManager(Clone)/bgframe/previewBg/scrollview/0", "click UIRoot/Fixed/EditorTplManager(Clone)/bgframe/btnEdit",
                "click " + Page + "bottom_btns/btn_save", "type " + Page + "node_settings/node_start_word/input_start_word 一心一意",
                "type " + Page + "node_settings/node_num/input_num 3", "type " + Page + "node_settings/node_retry/input_retry 20",
                "click " + Page + "bottom_btns/btn_generate", "click " + Page + "matrix/CellUnit(Clone)(Clone)[56]/bgImg1",
                "click " + Page + "matrix/CellUnit(Clone)(Clone)[41]/bgImg1", "click " + Page + "bottom_btns/btn_save");
            Assert.Contains("关卡布局不完整！", log);
            Assert.Contains("保存关卡成功！", log);
            var stage = JsonUtility.FromJson<StageData>(File.ReadAllText(StageFile(n)));
            var layout = EditorlUtil.getStageIdiomLayout(stage);
            Assert.Equal(3, layout.Count);
            Assert.Equal("一心一意", layout[0].idiom);
            // Blank words are those with state 0, listed in the stage's word order.
            Assert.Equal(new[] { "(5,4)", "(2,6)" }, stage.wordArr.Where(w => w.state == 0).Select(w => "(" + w.x + "," + w.y + ")"));

            // A save unlocked at the new stage and past the guide opens that stage, with one
            // answer tile per blank cell.
            string game = PlayerRun.Run("gameScene", PlayerRun.Save(d => { d.iUnlockStage = n; d.guideStep = 10000; }), "wait 1", "tree UIRoot/Fixed/UIGameLayer(Clone)");
            Assert.Contains("第" + n + "关", game);
            Assert.Equal(2, Regex.Matches(game, "AnswerCellUnit").Count);
        }
        finally
        {
            File.Delete(StageFile(n));
        }
    }

    [Fact]
    public void TemplatePreviewShowsEachBlockOnceWhenTheListShowsAgain()
    {
        const string Open = "click UIRoot/Fixed/EditorSelectMode(Clone)/btn_tpl";
        const string Preview = "tree UIRoot/Fixed/EditorTplManager(Clone)/bgframe/previewBg/scrollview/0";
        string log = PlayerRun.Run("editorScene", null, Open, "wait 0.5", Preview, "click UIRoot/Fixed/EditorTplManager(Clone)/bgframe/btn_close",
            Open, "wait 0.5", Preview);
        // Template 1: three idioms of four, crossing in two cells.
        Assert.Equal(10, Regex.Matches(PlayerRun.After(log, Preview), "img sprite").Count);
        // The whole log holds twice ten, so reopening the list did not add a second set of blocks
        // to the preview.
        Assert.Equal(20, Regex.Matches(log, "img sprite").Count);
    }

    [Fact]
    public void StageListEditsAndDeletesASavedStage()
    {
        int n = EditorlUtil.getStageNums().Last() + 1;
        File.WriteAllText(StageFile(n), JsonUtility.ToJson(EditorlUtil.makeStageData(Layout(), n)));
        // The row path assumes the new stage is the last entry in the list.
        string row = List + "previewBg/scrollview/" + (EditorlUtil.getStageNums().Count - 1);
        try
        {
            // Opens the stage in the editor, prints its title and matrix, closes it, then deletes
            // it from the list.
            string log = PlayerRun.Run("editorScene", null, "click UIRoot/Fixed/EditorSelectMode(Clone)/btn_stage",
                "click " + row, "click " + List + "btnEdit", "tree " + Page + "text_title", "tree " + Page + "matrix",
                "click " + Page + "btn_close", "click " + row, "click " + List + "btnDelete", "tree " + row);
            Assert.Contains("关卡编辑", log);
            Assert.Contains("text=\"意\"", log);
            Assert.Equal(2, Regex.Matches(log, "bgImg2").Count);
            Assert.False(File.Exists(StageFile(n)));
            Assert.Contains("[Player]", PlayerRun.After(log, "tree"));
        }
        finally
        {
            File.Delete(StageFile(n));
        }
    }
}
