using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;
using Xunit;

public class StageEditorTests
{
    static LayoutIdiomItem Item(string idiom, int x, int y, int orient, params int[] zone)
    {
        return new LayoutIdiomItem { idiom = idiom, startPos = new Vector2(x, y), orient = orient, wordsZone = zone.ToList() };
    }

    // Template 1 filled: across from (2,6), down from its first and last cells; (2,6) and (5,4) blank.
    static List<LayoutIdiomItem> Layout()
    {
        return new List<LayoutIdiomItem> { Item("一心一意", 2, 6, 0, 0), Item("一统天下", 2, 6, 1, 0), Item("意义深长", 5, 6, 1, 2) };
    }

    [Fact]
    public void GridHelpersGoRightAcrossAndDownByLoweringTheRow()
    {
        var layout = Layout();
        Assert.Equal('意', EditorlUtil.getWordInGridPos(layout, new Vector2(5, 6)));
        Assert.Equal('天', EditorlUtil.getWordInGridPos(layout, new Vector2(2, 4)));
        Assert.Equal('\0', EditorlUtil.getWordInGridPos(layout, new Vector2(3, 5)));
        Assert.Equal(2, EditorlUtil.getPassByIdiomsCount(layout, new Vector2(2, 6)));
        Assert.Equal(3, EditorlUtil.getIdiomIndexWithGridPos(layout[2], new Vector2(5, 3)));
        Assert.Equal(new Vector2(3, 6), EditorlUtil.getPassByIdiomStartPos(new Vector2(3, 4), 1, 2));
        Assert.Equal(new[] { 56, 47, 38, 29 }, EditorlUtil.getExistWordsInGridPos(layout, layout[1]).Select(w => w.index));
        Assert.False(EditorlUtil.isValidMatrixGridPos(9, 0));
        Assert.True(EditorlUtil.isValidStageIdiomLayout(layout));
        layout[1].idiom = "";
        Assert.False(EditorlUtil.isValidStageIdiomLayout(layout));
    }

    [Fact]
    public void TemplatesGiveCrossingIdiomsOnTheGrid()
    {
        LayoutTplUtil.init();
        Assert.Null(LayoutTplUtil.getTplConfigInOrder(-1));
        Assert.Null(LayoutTplUtil.getTplConfigInOrder(LayoutTplUtil.getTotalTplCount()));
        var first = LayoutTplUtil.getTplStageIdiomLayout(1);
        Assert.Equal(new[] { "(2,6) 0", "(2,6) 1", "(5,6) 1" }, first.Select(i => "(" + i.startPos.x + "," + i.startPos.y + ") " + i.orient));
        Assert.All(first, i => Assert.True(i.idiom == "" && i.wordsZone.Count == 0));
        for (int n = 0; n < LayoutTplUtil.getTotalTplCount(); n++)
        {
            var layout = LayoutTplUtil.convertTplToStageIdiomLayout(LayoutTplUtil.getTplConfigInOrder(n));
            Assert.True(layout.Count >= 3);
            for (int k = 0; k < layout.Count; k++)
            {
                var cells = EditorlUtil.getExistWordsInGridPos(layout, layout[k], true).Select(w => w.index).ToList();
                Assert.All(Enumerable.Range(0, 4), j => Assert.True(EditorlUtil.isValidMatrixGridPos(EditorlUtil.getPassByIdiomStartPos(layout[k].startPos, layout[k].orient, -j))));
                if (k > 0)
                {
                    Assert.Contains(cells, c => EditorlUtil.getPassByIdioms(layout.GetRange(0, k), c).Count > 0);
                }
            }
        }
    }

    [Fact]
    public void StageIsWrittenACellOnceAndReadBack()
    {
        var stage = EditorlUtil.makeStageData(Layout(), 7);
        Assert.Equal(new[] { "一心一意", "一统天下", "意义深长" }, stage.completeIdiom);
        Assert.Equal(3, stage.idiomNum);
        Assert.Equal(7, stage.stageIndex);
        Assert.Equal(10, stage.wordArr.Count);
        Assert.Equal(new[] { "(5,4)深", "(2,6)一" }, stage.wordArr.Where(w => w.state == 0).Select(w => "(" + w.x + "," + w.y + ")" + w.word));

        var back = EditorlUtil.getStageIdiomLayout(JsonUtility.FromJson<StageData>(JsonUtility.ToJson(stage)));
        string Show(List<LayoutIdiomItem> l) => string.Join(";", l.Select(i => i.idiom + i.startPos + i.orient + string.Join(",", i.wordsZone)));
        Assert.Equal(Show(Layout()), Show(back));
    }
}
