/*
 * init loads the text asset into a static list, replacing anything loaded before, and the getters
 * read that list. getTplConfigInOrder returns a template by position and getTplStageIdiomLayout by
 * the level text that starts a line. convertTplToStageIdiomLayout turns a template's bracket
 * groups into new layout items whose idiom is still to be set. Call init before the getters: until
 * then the list is empty.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Layout templates of the editor, read from the text asset LayoutTpl: a header line, then one
/// line a template, "level,[x,y,orient],[x,y,orient],...", one group an idiom.
/// </summary>
public static class LayoutTplUtil
{
    private static List<LayoutTplItem> _tplList = new List<LayoutTplItem>();

    public static void init()
    {
        _tplList.Clear();
        TextAsset textAsset = Resources.Load("LayoutTpl", typeof(TextAsset)) as TextAsset;
        string[] lines = textAsset.text.Split('\n');
        // Starting at 1 skips the header line, and Trim also removes a trailing '\r' left by
        // Windows line ends.
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (line == "")
            {
                continue;
            }
            // Only groups of three unsigned integers match, so a group with a sign, a space or a
            // fourth number is skipped without error; "3,[0,0,0],[2,1,1]" gives two groups.
            MatchCollection groups = Regex.Matches(line, @"\[(\d+),(\d+),(\d+)\]");
            LayoutTplItem item = new LayoutTplItem();
            // The level is the raw text before the first comma ("3" in that example) and is later
            // compared as a string.
            item.level = line.Substring(0, line.IndexOf(','));
            item.tpl = new int[groups.Count, 3];
            for (int j = 0; j < groups.Count; j++)
            {
                for (int k = 0; k < 3; k++)
                {
                    item.tpl[j, k] = int.Parse(groups[j].Groups[k + 1].Value);
                }
            }
            _tplList.Add(item);
        }
    }

    public static int getTotalTplCount()
    {
        return _tplList.Count;
    }

    /// 第 index 个模板 - 越界或未选择(-1)时为 null
    public static LayoutTplItem getTplConfigInOrder(int index)
    {
        if (index < 0 || index >= _tplList.Count)
        {
            return null;
        }
        return _tplList[index];
    }

    /// 模板转为成语布局 - 每次返回新的清单，成语为 ""
    public static List<LayoutIdiomItem> convertTplToStageIdiomLayout(LayoutTplItem tpl)
    {
        List<LayoutIdiomItem> layoutList = new List<LayoutIdiomItem>();
        if (tpl == null)
        {
            return layoutList;
        }
        for (int i = 0; i < tpl.tpl.GetLength(0); i++)
        {
            LayoutIdiomItem item = new LayoutIdiomItem();
            item.idiom = "";
            item.startPos = new Vector2(tpl.tpl[i, 0], tpl.tpl[i, 1]);
            item.orient = tpl.tpl[i, 2];
            item.wordsZone = new List<int>();
            layoutList.Add(item);
        }
        return layoutList;
    }

    /// 指定关卡(level)模板的成语布局
    public static List<LayoutIdiomItem> getTplStageIdiomLayout(int level)
    {
        // The level is matched as its decimal text; if no line has it, Find returns null and the
        // result is an empty list.
        return convertTplToStageIdiomLayout(_tplList.Find(item => item.level == level.ToString()));
    }
}
