/*
 * Lets a designer fill a 9x9 grid layout of four-character idioms and save it as a numbered stage
 * JSON file. Refresh takes an EditorData (mode, slot list, stage index) and draws its slots.
 * Generate reads the settings inputs and retries up to the retry count: it clears every slot,
 * picks a first idiom from the dictionary, gives each later slot a random dictionary idiom that
 * agrees with the characters already placed on its cells, and redraws the grid. Clicking a matrix
 * cell toggles which characters are blanked, and Save turns the slot list into StageData through
 * EditorlUtil. EditorlUtil holds the shared grid geometry: a slot starting at (x, y) covers
 * columns x..x+3 on row y when horizontal, or rows y down to y-3 in column x when vertical, and
 * grid index = y*9 + x.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Game;

/// <summary>
/// 关卡/模板 编辑
/// </summary>
public class EditorUIMain : UIPage
{
    public EditorUIMain() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/StageEditor/EditorUIMain";
    }

    #region 字段申明

    ///生成按钮
    private Button _generateBtn;
    ///保存按钮
    private Button _saveBtn;

    ///方向选择
    private ToggleGroup _dirsGroup;
    ///布局选择
    private ToggleGroup _layoutGroup;

    ///关卡--成语数量输入
    private Slider _idiomNumSlider;
    /// <summary>
    /// Its value is copied into _retryNumInput by OnSliderValueChange; generation reads the input
    /// field, not the slider.
    /// </summary>
    private Slider _retrySlider;
    ///关卡--成语数量输入
    private InputField _idiomNumInput;
    ///关卡.重试次数输入
    private InputField _retryNumInput;

    ///开始文字输入
    private InputField _startWordInput;

    private Text _textTitle;
    /// <summary>
    /// Shows the focused cell as "(column,row)", written by onWordCellFocusChanged.
    /// </summary>
    private Text _textStartPos;

    #endregion

    #region 设置内容
    ///开始位置
    private Vector2 _startPos;
    ///开始文字
    private string _startWords;
    ///开始方向 - 0为横，1为竖
    private int _startOrient;
    ///成语数量
    private int _idiomNum;
    ///重试次数
    private int _retryNum;

    #endregion

    #region 页面参数

    /// 编辑器模式 - 0:关卡编辑， 1:布局模板编辑
    private EditorMode _editorMode;
    /// 所有词库里的成语清单
    private List<string> _allIdiomsList;
    /// 布局的成语清单
    private List<LayoutIdiomItem> _layoutIdiomList;

    #endregion

    /// <summary>
    /// Dictionary config read once, in intAllIdiomsList, to build _allIdiomsList.
    /// </summary>
    readonly Config.idiomDictConfig _idiomDictCfg = Config.idiomDictConfig.getInstace();

    ///创建：初始化控件，数据
    ///<param name="go">UGUI节点</param>
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // Must run first: updateComponentState, initGridMatrix and updateStartFocus use the
        // toggles, sliders and text fields found here.
        registerCompents();

        // Default start cell is column 2, row 6, which is grid index 6*9+2 = 56; it is only pushed
        // to the matrix when the layout source is not Config.
        _startPos = new Vector2(2, 6);
        // The source type is a static on EditorlUtil, so it outlives this page; starting as Config
        // leaves the direction toggles and the idiom-count slider disabled.
        EditorlUtil.layoutSrcType = LayoutSrcType.Config;

        updateComponentState();

        initGridMatrix();

        // The idiom list is rebuilt on each Awake and searched by every generation step.
        intAllIdiomsList();
    }
    ///刷新内容｜ 更新当前 _UIPram 显示
    public override void Refresh()
    {
        base.Refresh();

        // Refresh expects m_data to be an EditorData; with any other payload the cast gives null
        // and the next line throws.
        EditorData itemData = m_data as EditorData;
        _editorMode = itemData.mode;
        // The list is held by reference, so generation, sorting and blank toggles change the
        // caller's items and order directly.
        _layoutIdiomList = itemData.data;

        _textTitle.text = (itemData.mode == EditorMode.Stage) ? "关卡编辑": "模板编辑";

        // The grid is cleared before drawing so cells of a previous layout do not remain.
        resetMatrixGrid();
        fillMatrixGridWithIdiomGroup(_layoutIdiomList);
    }
    ///将界面显示
    public override void Active()
    {
        base.Active();

        // The handlers are assigned on the shared matrix singleton each time the page is shown,
        // replacing whatever was set before.
        EditorMatrix.Inst.onFocusChanged = onWordCellFocusChanged;
        EditorMatrix.Inst.onSetIdiomWordZone = onSetIdiomWordZone;

        updateStartFocus();
    }
    /// 隐藏界面
    public override void Hide()
    {
        base.Hide();
    }

    #region UI Event

    /// 注册UI组件
    private void registerCompents()
    {
        RegistBtnAndClick("btn_close", onBtnClose);
        _generateBtn = RegistBtnAndClick("bottom_btns/btn_generate", onBtnGenerate);
        _saveBtn = RegistBtnAndClick("bottom_btns/btn_save", onBtnSave);

        _dirsGroup = RegistCompent<ToggleGroup>("node_settings/node_direction");
        _layoutGroup = RegistCompent<ToggleGroup>("node_settings/node_stage");

        _idiomNumInput = RegistCompent<InputField>("node_settings/node_num/input_num");
        _retryNumInput = RegistCompent<InputField>("node_settings/node_retry/input_retry");
        _startWordInput = RegistCompent<InputField>("node_settings/node_start_word/input_start_word");

        _textStartPos = RegistCompent<Text>("node_settings/node_start_pos/text_start_pos");
        _textTitle = RegistCompent<Text>("text_title");

        _idiomNumSlider = RegistCompent<Slider>("node_settings/node_num/slider_num");
        _retrySlider =  RegistCompent<Slider>("node_settings/node_retry/slider_retry");
        // The sender is passed along so a single handler can tell the two sliders apart by their
        // GameObject names.
        _idiomNumSlider.onValueChanged.AddListener(delegate(float value) { OnSliderValueChange(value, _idiomNumSlider); });
        _retrySlider.onValueChanged.AddListener(delegate(float value) { OnSliderValueChange(value, _retrySlider); });

        var layoutToggles = _layoutGroup.transform.GetComponentsInChildren<Toggle>();
        foreach (var toggle in layoutToggles)
        {
            // Each closure gets its own toggle because foreach declares a new loop variable on
            // every iteration.
            toggle.onValueChanged.AddListener(delegate(bool value) { OnLayoutToggleClick(toggle, value); });
        }
    }
    /// 更新当前界面组件状态
    private void updateComponentState()
    {
        // With the Config source the direction toggles and idiom-count slider are disabled; any
        // other source enables them.
        var isConfigOn = (LayoutSrcType.Config == EditorlUtil.layoutSrcType) ;

        var direToggles = _dirsGroup.transform.GetComponentsInChildren<Toggle>();
        foreach (var toggle in direToggles)
        {
            toggle.interactable = !isConfigOn;
        }

        _idiomNumSlider.interactable = !isConfigOn;
    }

    /// 更新开始焦点位置
    private void updateStartFocus()
    {
        if (LayoutSrcType.Config != EditorlUtil.layoutSrcType) //布局为手动输入时，需要外部设置起始位置焦点！！
        {
            // Row-major index of the start cell; the float coordinates are truncated, so (2,6)
            // gives 56.
            var focusIndex = (int)(_startPos.y * 9 + _startPos.x);
            EditorMatrix.Inst.setWordCellFocusIndex(focusIndex);
        }
    }

    #endregion

    #region Stage Logic

    /// 初始化网格矩阵数据
    private void initGridMatrix()
    {
        resetMatrixGrid();
    }

    /// 重置矩阵网格
    private void resetMatrixGrid()
    {
        EditorMatrix.Inst.resetrWordCells();
        // Focus is pushed again after every reset; it only has an effect for non-Config sources.
        updateStartFocus();
    }

    /// 初始化成语词库组
    private void intAllIdiomsList()
    {
        _allIdiomsList = new List<string>();

        // Config rows are fetched with 1-based keys, so row i+1 is read for i from 0 to RowNum-1
        // and the list keeps dictionary order.
        for (int i = 0; i < _idiomDictCfg.RowNum; i++)
        {
            Config.idiomDictCell cfg = _idiomDictCfg.getCell(i + 1);
            _allIdiomsList.Add(cfg.idiom);
        }
    }

    /// 获取成语方向 - orient: 0 横排, 1 坚排
    private int GetOrient()
    {
        // Falls back to 0 (horizontal) when no toggle is on or the active toggle has neither
        // expected name.
        int orient = 0;
        var dirToggles = _dirsGroup.ActiveToggles();
        foreach (var toggle in dirToggles)
        {
            if (toggle.isOn)
            {
                if (toggle.name == "toggle0")
                {
                    orient = 0;
                }
                else if (toggle.name == "toggle1")
                {
                    orient = 1;
                }
                // Only the first active toggle that is on is examined.
                break;
            }
        }

        return orient;
    }

    /// 通过指定文字获取符合的成语清单 - WordIndex 最小为 0 
    private List<string> GetRandIdiomsWithWordAndIndex(string word, int index, bool showWarning = false)
    {
        List<string> matchedIdioms = new List<string>();
        for (int i = 0; i < _allIdiomsList.Count; i++)
        {
            string item = _allIdiomsList[i];
            // IndexOf gives the first occurrence, so an idiom that has the word earlier as well as
            // at index does not match; for a multi-character word, index is where the substring
            // starts. Example: word "一" with index 0 keeps idioms beginning with 一.
            if (item.IndexOf(word) == index)
            {
                matchedIdioms.Add(item);
            }
        }

        // Without showWarning an empty list is returned; with it the prompt is shown and null is
        // returned, so callers passing true must check for null.
        if (matchedIdioms.Count == 0 && showWarning)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "没有找到指定字符" + word + "在第" + (index + 1) + "位的成语！");
            return null;
        }

        return matchedIdioms;
    }

    /// 获取满足包含所有字符的成语清单
    private List<string> GetIdiomsWithPosWordList(List<string> idiomsList, List<IdiomPosWord> wordList)
    {
        List<string> matchedIdioms = new List<string>();

        for (int i = 0; i < idiomsList.Count; i++)
        {
            string item = idiomsList[i];

            // Idioms already used by any slot of the current layout are skipped, so no idiom
            // appears twice.
            if (EditorlUtil.isIdiomExistsInLayoutIdioms(_layoutIdiomList, item))
            {
                continue;
            }

            bool isPassWordsCheck = true;
            // Every constraint must hold, and an empty constraint list lets each remaining idiom
            // through. Example: {0:'一', 3:'二'} keeps only idioms whose first 一 is at position 0
            // and whose first 二 is at position 3.
            for (int j = 0; j < wordList.Count; j++)
            {
                IdiomPosWord word = wordList[j];
                if (item.IndexOf(word.word) != word.index)
                {
                    isPassWordsCheck = false;
                    break;
                }
            }
            if (isPassWordsCheck)
            {
                matchedIdioms.Add(item);
            }
        }

        return matchedIdioms;
    }

    /// 内部调用：通过指定文字在成语清单中获取随机出来一个
    private string GetRandIdiomWithPosWord(List<string> idiomsList, List<IdiomPosWord> wordList)
    {
        List<string> matchedIdioms = GetIdiomsWithPosWordList(idiomsList, wordList);
        if (matchedIdioms.Count != 0)
        {
            return CSUtils.randomArrayItems(matchedIdioms, 1)[0];
        }

        // "" means no candidate was left; GenerateFinalIdiomsGroup tests for it.
        return "";
    }

    /// 通过输入信息，获取起始成语
    private string GetFirstIdiom(string startWord="")
    {
        // An empty argument falls back to the words taken from the input at the last Generate
        // click.
        if (startWord == "" && _startWords != "")
        {
            startWord = _startWords;
        }

        // Idioms are four characters long, so a longer prefix cannot match; null (prompt shown) is
        // kept apart from "" (no match).
        if (startWord.Length > 4)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "起始字符不能超过4个！");
            return null;
        }

        var wordsList = _allIdiomsList;
        if (startWord != "")
        {
            // Keeps idioms that begin with the given words, from a single character up to a whole
            // idiom.
            wordsList = GetRandIdiomsWithWordAndIndex(startWord, 0);
        }

        var randList = CSUtils.randomArrayItems(wordsList, 1);
        // No candidate returns "", which fillMatrixGridWithLayout reports as no idiom with that
        // beginning.
        if (randList.Count <= 0)
        {
            return "";
        }
        return randList[0];
    }

    /// 获取关卡的成语布局
    private List<LayoutIdiomItem> getStageIdiomLayout_bak()
    {
        List<LayoutIdiomItem> layoutIdiomList = null;
        if (LayoutSrcType.Config == EditorlUtil.layoutSrcType) //直接从配置文件选择一个模板
        {
            layoutIdiomList = LayoutTplUtil.getTplStageIdiomLayout(3);
        }
        _layoutIdiomList = layoutIdiomList;

        return layoutIdiomList;
    }

    /// 生成关卡的成语组 - 布局模板的 idiom 为空！
    private bool GenerateFinalIdiomsGroup(List<LayoutIdiomItem> layoutIdiomList, string firstIdiom)
    {
        // Stays true only if every slot gets an idiom; the first slot without a candidate stops
        // the loop and leaves the remaining slots empty.
        bool lucky = true;
        string wordIdiom = firstIdiom;

        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem layoutItem = layoutIdiomList[i];

            // Slot 0 needs no constraint because resetLayoutItemList emptied every slot before
            // this attempt.
            if (i == 0) //a. 第一个成语使用用户输入
            {
                layoutItem.idiom = firstIdiom;
            }
            else //    b. 其他的成语都要和它之前的重叠
            {
                // Constraints are the characters already on this slot's cells from earlier slots,
                // each tagged with its position 0–3 inside this slot.
                List<IdiomPosWord> wordList = EditorlUtil.getExistWordsInIdiomPos(layoutIdiomList, layoutItem, false);
                // The whole dictionary is searched; with no constraints any idiom not yet used can
                // be chosen.
                wordIdiom = GetRandIdiomWithPosWord(_allIdiomsList, wordList);
                if (wordIdiom == "")
                {
                    lucky = false;
                    break;
                }
                layoutItem.idiom = wordIdiom;
            }

            // After each slot is filled the list is re-sorted by how many of each slot's cells
            // already hold a character, most first (1 is returned when left has fewer), so index
            // i+1 tends to be the open slot most tied to placed idioms. Example: once a horizontal
            // slot at (2,6) is filled, a vertical slot crossing it has 1 filled cell and moves
            // ahead of a slot touching nothing. List.Sort is not stable, so slots with equal
            // counts may swap.
            layoutIdiomList.Sort(delegate (LayoutIdiomItem left, LayoutIdiomItem right)
            {

                List<IdiomPosWord> leftWordsList = EditorlUtil.getExistWordsInIdiomPos(layoutIdiomList, left, false);
                List<IdiomPosWord> rightWordsList = EditorlUtil.getExistWordsInIdiomPos(layoutIdiomList, right, false);

                var checkResult = 0;
                if (leftWordsList.Count < rightWordsList.Count)
                {
                    checkResult =  1;
                }
                else if (leftWordsList.Count == rightWordsList.Count)
                {
                    checkResult =  0;
                }
                else
                {
                    checkResult =  -1;
                }
                return checkResult;
            });
        }
        return lucky;
    }

    /// 将成语组的内容填充到网格矩阵里
    private void fillMatrixGridWithIdiomGroup(List<LayoutIdiomItem> layoutIdiomList)
    {
        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem layoutItem = layoutIdiomList[i];
            Vector2 startPos = layoutItem.startPos;
            int orient = layoutItem.orient;

            Vector2 gridPos = Vector2.zero;
            for (var j = 0; j < 4; j++)
            {
                // Horizontal slots step right in x and vertical slots step down in y from the
                // start cell.
                gridPos.x = (orient == 0) ? (int)(startPos.x + j) : startPos.x;
                gridPos.y = (orient == 1) ? (int)(startPos.y - j) : startPos.y;

                CellUnit cellUnit = EditorMatrix.Inst.getCellUnit(gridPos);
                // Cells the matrix does not return are skipped.
                if (null != cellUnit)
                {
                    // Every covered cell is focused even for empty slots, so a template's shape
                    // shows before any idiom is placed.
                    cellUnit.setFocus(true);
                    if (layoutItem.idiom != "")
                    {
                        cellUnit.setBlank();
                        cellUnit.setAnswer(string.Format("{0}", layoutItem.idiom[j]));
                        // wordsZone holds positions 0–3 inside the idiom; listed positions are
                        // drawn as blanked.
                        if (layoutItem.wordsZone.IndexOf(j) != -1)
                        {
                            cellUnit.setWordZoneState(true);
                        }
                    }
                }
            }
        }
    }

    /// 使用当前布局，填充成语
    private bool fillMatrixGridWithLayout()
    {
        // The page's slot list is filled in place, so the result stays in _layoutIdiomList for
        // saving.
        List<LayoutIdiomItem> layoutList = _layoutIdiomList;
        
        //生成第一个成语
        var firstIdiom = GetFirstIdiom();
        // null means a prompt was already shown for too many start characters.
        if (firstIdiom == null)
        {
            return false;
        }
        // "" means no dictionary idiom begins with the given words.
        if (firstIdiom == "")
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "未找到指定开头的成语！");
            return false;
        }

        //生成完整成语组
        bool lucky = GenerateFinalIdiomsGroup(layoutList, firstIdiom);

        //根据成语组填充网格矩阵
        fillMatrixGridWithIdiomGroup(layoutList);

        // The grid is drawn even when lucky is false, so a partial layout stays visible.
        return lucky;
    }

    /// 尝试一次生成关卡
    private bool makeStageOnce()
    {
        // Each attempt starts from a cleared grid so cells from a failed attempt are not mixed in.
        resetMatrixGrid();

        return fillMatrixGridWithLayout();
    }

    /// 重置布局元素列表的状态
    private void resetLayoutItemList(List<LayoutIdiomItem> layoutIdiomList)
    {
        if (null == layoutIdiomList)
        {
            return;
        }

        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            // "" marks an empty slot; blanks are cleared along with it because they belonged to
            // the previous idioms.
            item.idiom = "";
            item.wordsZone.Clear();
        }
    }
    /// 尝试生成关卡
    private  void tryToMakeStageData()
    {
        // Only the Config source can be generated from here.
        if (LayoutSrcType.Random == EditorlUtil.layoutSrcType)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "暂不支持随机布局！");
            return;
        }
        _generateBtn.interactable = false;

        // A retry count of 0 or less makes no attempt. The loop stops at the first full layout; if
        // every attempt fails, the last partial one stays in the list and on screen.
        for (int i = 0; i < _retryNum; i++)
        {
            resetLayoutItemList(_layoutIdiomList);
            if(makeStageOnce())
            {
                break;
            }
        }

        _generateBtn.interactable = true;
    }

    #endregion

    #region UI事件

    /// Toggle 勾选事件
    private void OnLayoutToggleClick(Toggle toggle, bool isSwitch)
    {
        if (isSwitch)
        {
            // Only a toggle turning on changes the source: "toggle0" selects Random and any other
            // name Config; the component state is refreshed on both events.
            EditorlUtil.layoutSrcType = (toggle.name == "toggle0") ? LayoutSrcType.Random : LayoutSrcType.Config;
        }
        updateComponentState();
    }

    /// WordCell 焦点变化事件
    private void onWordCellFocusChanged(int index)
    {
        // Index 0–80 maps to column and row, e.g. 56 gives (2,6).
        int x = index % 9;//列
        int y = index / 9;//行

        _startPos.x = x;
        _startPos.y = y;

        _textStartPos.text = "(" + x + "," + y + ")";
    }

    /// WordCell 改变成语组单词挖空状态
    private void onSetIdiomWordZone(int gridIndex)
    {
        // Nothing happens when no layout has been received yet.
        if (null == _layoutIdiomList)
        {
            return;
        }

        int x = gridIndex % 9;//列
        int y = gridIndex / 9;//行

        Vector2 gridPos = new Vector2(x, y);

        // Every slot crossing the cell is toggled, so a shared cell is blanked or restored in both
        // idioms at once.
        List<LayoutIdiomItem> passIdiomItems = EditorlUtil.getPassByIdioms(_layoutIdiomList, gridPos);
        for (int i = 0; i < passIdiomItems.Count; i++)
        {
            LayoutIdiomItem idiomItem = passIdiomItems[i];
            // The position differs per slot: a horizontal slot at (2,6) and a vertical slot at
            // (4,6) share cell (4,6) as position 2 and position 0.
            int wordIndex = EditorlUtil.getIdiomIndexWithGridPos(idiomItem, gridPos);
            // Adds the position when absent and removes it when present.
            if (-1 == idiomItem.wordsZone.IndexOf(wordIndex))
            {
                idiomItem.wordsZone.Add(wordIndex);
            }
            else
            {
                idiomItem.wordsZone.Remove(wordIndex);
            }
        }

        // Redraws over the current grid without a reset.
        fillMatrixGridWithIdiomGroup(_layoutIdiomList);
    }

    /// Slider值变化事件
    private void OnSliderValueChange(float value, Slider sender)
    {
        if ("slider_num" == sender.name)
        {
            // The float is formatted as text, so 5 gives "5"; a fractional value would give text
            // that int.Parse in onBtnGenerate cannot read.
            _idiomNumInput.text = "" + value;
        }
        else if ("slider_retry" == sender.name)
        {
            _retryNumInput.text = "" + value;
        }
    }

    #endregion

    #region 按钮事件

    private void onBtnClose(string btnName)
    {
        // The page closes, then the manager page that matches the edit mode is shown.
        PageMgr.ClosePage<EditorUIMain>();

        if (_editorMode == EditorMode.LayoutTpl)
        {
            PageMgr.ShowPage<EditorTplManager>();
        }
        else if (_editorMode == EditorMode.Stage)
        {
            PageMgr.ShowPage<EditorStageManager>();
        }
    }

    private void onBtnGenerate(string btnName)
    {
        // The start words are stored for GetFirstIdiom, which reads _startWords.
        _startWords = _startWordInput.text;
        _startOrient = GetOrient();
        // int.Parse throws on empty or non-numeric text, which ends the click before generation.
        _idiomNum = int.Parse(_idiomNumInput.text);
        _retryNum = int.Parse(_retryNumInput.text);

        tryToMakeStageData();
    }

    private void onBtnSave(string btnName)
    {
        // Needs at least three slots, each with an idiom.
        if (!EditorlUtil.isValidStageIdiomLayout(_layoutIdiomList))
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "关卡布局不完整！");
            return;
        }

        _saveBtn.interactable = false;

        // A layout from a template becomes the next stage; an edited stage is written over.
        var stageNums = EditorlUtil.getStageNums();
        // Example: saved files 1, 2 and 5 give 6; with none the first stage is 1.
        int stageIndex = (stageNums.Count > 0) ? stageNums[stageNums.Count - 1] + 1 : 1;
        if (_editorMode == EditorMode.Stage)
        {
            stageIndex = (m_data as EditorData).stageIndex;
        }
        StageData stageData = EditorlUtil.makeStageData(_layoutIdiomList, stageIndex);
        // The file is named after the stage number and replaced if it exists.
        File.WriteAllText(EditorlUtil.stageDir + stageIndex + ".json", JsonUtility.ToJson(stageData));

        UIRoot.CreatePromptText("UIPrefab/TitleText", "保存关卡成功！");

        _saveBtn.interactable = true;
    }

    #endregion

}

/// <summary>
/// 编辑器工具
/// </summary>
public class EditorlUtil
{
    /// <summary>
    /// 依据坐标判断是否是矩阵区域
    /// </summary>
    /// <param name="pos">坐标 x: column index, y: row index</param>
    public static bool isValidMatrixGridPos(Vector2 pos)
    {
        return isValidMatrixGridPos((int)pos.x, (int)pos.y);
    }
    /// <summary>
    /// 依据坐标判断是否是矩阵区域
    /// </summary>
    /// <param name="x">x坐标 column index </param>
    /// <param name="y">y坐标 row index</param>
    public static bool isValidMatrixGridPos(int x, int y)
    {
        // Both coordinates must lie in 0..8, giving the 81 cells of the 9x9 grid.
        if (x < 0 || x > 8 || y < 0 || y > 8)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Inverts the slot geometry: given a cell and its position inside an idiom, returns the
    /// idiom's start cell. Horizontal steps back left by index; any other direction steps up by
    /// adding index, since vertical slots run towards lower y. Example: (4,6), direction 1, index 2
    /// gives (4,8).
    /// </summary>
    public static Vector2 getPassByIdiomStartPos(Vector2 pos, int direction, int index)
    {
        Vector2 startPos = Vector2.zero;
        startPos.x = pos.x;
        startPos.y = pos.y;

        if (direction == 0)
        {
            startPos.x = pos.x - index;
        }
        else
        {
            startPos.y = pos.y + index;
        }

        return startPos;
    }
    /// <summary>
    /// 获取经过指定坐标成语数量
    /// </summary>
    /// <param name="layoutIdiomList"></param>
    /// <param name="pos"></param>
    /// <param name="exclude">指定某个成语</param>
    public static int getPassByIdiomsCount(List<LayoutIdiomItem> layoutIdiomList, Vector2 pos, LayoutIdiomItem exclude = null)
    {
        // Each slot is counted at most once, however many times it is checked.
        return getPassByIdioms(layoutIdiomList, pos, exclude).Count;
    }
    /// <summary>
    /// 获取经过指定坐标成语
    /// </summary>
    /// <param name="layoutIdiomList"></param>
    /// <param name="pos"></param>
    /// <param name="exclude">指定某个成语</param>
    public static List<LayoutIdiomItem> getPassByIdioms(List<LayoutIdiomItem> layoutIdiomList, Vector2 pos, LayoutIdiomItem exclude = null)
    {
        List<LayoutIdiomItem> passList = new List<LayoutIdiomItem>();
        if (null == layoutIdiomList)
        {
            // A null list yields an empty list rather than null.
            return passList;
        }

        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            Vector2 startPos = item.startPos;
            int orient = item.orient;

            for (var j = 0; j < 4; j++)
            {
                float x = (orient == 0) ? (startPos.x + j) : startPos.x;
                float y = (orient == 1) ? (startPos.y - j) : startPos.y;

                // Slots match by geometry alone, whether or not they hold an idiom; exclude is
                // compared by reference, and the break adds a slot only once.
                if (pos.x == x && pos.y == y && exclude != item)
                {
                    passList.Add(item);
                    break;
                }
            }
        }

        return passList;
    }

    public static List<LayoutIdiomItem> getPassByIdioms(List<LayoutIdiomItem> layoutIdiomList, int index, LayoutIdiomItem exclude = null)
    {
        // Converts a row-major index to (column,row), e.g. 56 gives (2,6).
        int x = index % 9;//列
        int y = index / 9;//行

        var pos = new Vector2(x, y);
        return getPassByIdioms(layoutIdiomList, pos, exclude);
    }

    /// 判断是否是一个完整的布局清单 - 是否所有成语都有内容!
    public static bool isValidStageIdiomLayout(List<LayoutIdiomItem> layoutIdiomList)
    {
        if (null == layoutIdiomList || layoutIdiomList.Count < 3)
        {
            return false;
        }

        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            // Any slot still set to "" makes the layout incomplete.
            if ("" == item.idiom)
            {
                return false;
            }
        }
        return true;
    }

    /// 判断成语是否已经在布局中存在
    public static bool isIdiomExistsInLayoutIdioms(List<LayoutIdiomItem> layoutIdiomList, string idiom)
    {
        for (int i = 0; i < layoutIdiomList.Count; i++)
        {
            LayoutIdiomItem item = layoutIdiomList[i];
            // Every slot is compared, including empty ones.
            if (item.idiom == idiom)
            {
                return true;
            }
        }
        return false;
    }

    /// 获取指定坐标的文字 - 空时为 '\0'
    public static char getWordInGridPos(List<LayoutIdiomItem> layoutIdiomList, Vector2 pos)
    {
        char word = '\0';

        // The first crossing slot with an idiom supplies the character, so if two slots disagree
        // on a shared cell, list order decides.
        List<LayoutIdiomItem> passIdiomItems = getPassByIdioms(layoutIdiomList, pos);
        for (int i = 0; i < passIdiomItems.Count; i++)
        {
            LayoutIdiomItem item = passIdiomItems[i];
            Vector2 startPos = item.startPos;
            int orient = item.orient;

            for (var j = 0; j < 4; j++)
            {
                float x = (orient == 0) ? (startPos.x + j) : startPos.x;
                float y = (orient == 1) ? (startPos.y - j) : startPos.y;
                
                if (pos.x == x && pos.y == y && item.idiom != "")
                {
                    word = item.idiom[j];
                    break;
                }
            }

            if (word != '\0') // just found skip
            {
                break;
            }
        }
        return word;
    }


    /// <summary>
    /// Returns the cell's position 0–3 inside the slot, or -1 when the slot does not cover it; at
    /// most one position can match.
    /// </summary>
    public static int getIdiomIndexWithGridPos(LayoutIdiomItem idiom, Vector2 gridPos)
    {
        int orient = idiom.orient;
        Vector2 startPos = idiom.startPos;

        int wordIndex = -1;
        for (var j = 0; j < 4; j++)
        {
            float x = (orient == 0) ? (startPos.x + j) : startPos.x;
            float y = (orient == 1) ? (startPos.y - j) : startPos.y;

            if (gridPos.x == x && gridPos.y == y)
            {
                wordIndex = j;
            }
        }
        return wordIndex;
    }
    /// <summary>
    /// 获取成语指定位置字符有填充单词的清单
    /// </summary>
    /// <param name="layoutIdiomList">布局清单</param>
    /// <param name="item">成语元素</param>
    /// <param name="includeBlank">是否包含空字符？</param>
    /// <returns></returns>
    public static List<IdiomPosWord> getExistWordsInIdiomPos(List<LayoutIdiomItem> layoutIdiomList, LayoutIdiomItem item, bool includeBlank=false)
    {
        List<IdiomPosWord> existWordList = new List<IdiomPosWord>();
        Vector2 startPos = item.startPos;
        int orient = item.orient;

        for (var j = 0; j < 4; j++)
        {
            float x = (orient == 0) ? (startPos.x + j) : startPos.x;
            float y = (orient == 1) ? (startPos.y - j) : startPos.y;

            // The slot's own idiom counts too, so a filled slot reports all four of its cells.
            char word = getWordInGridPos(layoutIdiomList, new Vector2(x, y));
            // With includeBlank every position is kept and empty cells carry '\0', giving exactly
            // four entries.
            if(word != '\0' || includeBlank)
            {
                IdiomPosWord wordItem = new IdiomPosWord();
                wordItem.index = j;
                wordItem.word = word;
                existWordList.Add(wordItem);
            }
        }

        return existWordList;
    }

    /// <summary>
    /// 获取成语指定位置字符有填充单词的清单 - 索引为Index 改为 GridIndex
    /// </summary>
    /// <param name="layoutIdiomList">布局清单</param>
    /// <param name="item">成语元素</param>
    /// <param name="includeBlank">是否包含空字符？</param>
    /// <returns></returns>
    public static List<IdiomPosWord> getExistWordsInGridPos(List<LayoutIdiomItem> layoutIdiomList, LayoutIdiomItem item, bool includeBlank = false)
    {
        List<IdiomPosWord> existWordList = getExistWordsInIdiomPos(layoutIdiomList, item, includeBlank);

        Vector2 startPos = item.startPos;
        int orient = item.orient;
        for (var i = 0; i < existWordList.Count; i++)
        {
            IdiomPosWord wordItem = existWordList[i];
            int tmpIndex = wordItem.index;

            // Turns the in-slot position into a grid index; example: horizontal start (2,6),
            // position 1 gives 6*9+3 = 57.
            int gridIndexX = (orient == 0) ? (int)(startPos.x) + tmpIndex : (int)(startPos.x);
            int gridIndexY = (orient == 1) ? (int)(startPos.y) - tmpIndex : (int)(startPos.y);
            int gridIndex = gridIndexY * 9 + gridIndexX;

            // Only the new entries built by getExistWordsInIdiomPos are changed.
            wordItem.index = gridIndex;
        }

        return existWordList;
    }

    /// 关卡文件目录 - 游戏由 Resources.Load("Stages/" + n) 读取
    public static string stageDir
    {
        get { return Application.dataPath + "/Resources/Stages/"; }
    }

    /// 已保存的关卡序号 - 升序
    public static List<int> getStageNums()
    {
        List<int> stageNums = new List<int>();
        foreach (string file in Directory.GetFiles(stageDir, "*.json"))
        {
            // Every .json name must be an integer; any other name makes int.Parse throw.
            stageNums.Add(int.Parse(Path.GetFileNameWithoutExtension(file)));
        }
        // Ascending order lets onBtnSave take the last entry as the highest number.
        stageNums.Sort();
        return stageNums;
    }

    /// 由成语布局生成关卡数据 - 每个格子一次，挖空的格子 state 为 0，其余为 1
    public static StageData makeStageData(List<LayoutIdiomItem> layoutIdiomList, int stageIndex)
    {
        // idiomNum is the slot count and completeIdiom keeps list order, which getStageIdiomLayout
        // later walks.
        StageData stageData = new StageData() { completeIdiom = new List<string>(), idiomNum = layoutIdiomList.Count, stageIndex = stageIndex, wordArr = new List<WordData>() };
        layoutIdiomList.ForEach(item => stageData.completeIdiom.Add(item.idiom));
        // All 81 cells are scanned row by row; cells no filled slot covers are left out.
        for (int index = 0; index < 81; index++)
        {
            Vector2 pos = new Vector2(index % 9, index / 9);
            char word = getWordInGridPos(layoutIdiomList, pos);
            if (word == '\0')
            {
                continue;
            }
            // A cell is blank if any crossing slot lists that cell's position in its wordsZone, so
            // blanking a shared cell in one idiom is enough.
            bool isBlank = getPassByIdioms(layoutIdiomList, pos).Exists(item => item.wordsZone.Contains(getIdiomIndexWithGridPos(item, pos)));
            int state = isBlank ? (int)CellState.Blank : (int)CellState.Correct;
            stageData.wordArr.Add(new WordData() { x = index % 9, y = index / 9, state = state, word = word.ToString(), fillWord = "" });
        }
        return stageData;
    }

    /// 由关卡数据还原成语布局 - completeIdiom 的每个成语在网格中查找，state 为 0 的格子为挖空
    public static List<LayoutIdiomItem> getStageIdiomLayout(StageData stageData)
    {
        List<LayoutIdiomItem> layoutIdiomList = new List<LayoutIdiomItem>();
        foreach (string idiom in stageData.completeIdiom)
        {
            // Tries 162 placements: index/2 is the start cell and index%2 the orientation.
            // Example: index 113 gives cell 56, which is (2,6), vertical.
            for (int index = 0; index < 81 * 2; index++)
            {
                LayoutIdiomItem item = new LayoutIdiomItem() { idiom = idiom, startPos = new Vector2(index / 2 % 9, index / 2 / 9), orient = index % 2, wordsZone = new List<int>() };
                int j = 0;
                for (; j < 4; j++)
                {
                    float x = (item.orient == 0) ? (item.startPos.x + j) : item.startPos.x;
                    float y = (item.orient == 1) ? (item.startPos.y - j) : item.startPos.y;
                    WordData word = stageData.wordArr.Find(w => w.x == x && w.y == y);
                    // A placement is dropped at the first cell that is missing or holds a
                    // different character.
                    if (word == null || word.word != idiom[j].ToString())
                    {
                        break;
                    }
                    // Blank positions are rebuilt from the cell states of the matched placement.
                    if (word.state == (int)CellState.Blank)
                    {
                        item.wordsZone.Add(j);
                    }
                }
                // The first full match in scan order wins (row-major, horizontal before vertical);
                // an idiom with no match is left out of the result.
                if (j == 4)
                {
                    layoutIdiomList.Add(item);
                    break;
                }
            }
        }
        return layoutIdiomList;
    }

    /// 初始化 - layoutSrcType = 2
    /// 获取关卡设置的起始位置布局方式
    public static LayoutSrcType layoutSrcType;
}

/// <summary>
/// 编辑器数据
/// </summary>
public class EditorData
{
    /// 编辑模式 - 关卡/模板
    public EditorMode mode;
    /// 内容 - LayoutIdiomItem
    public List<LayoutIdiomItem> data;
    /// 关卡模式下编辑的关卡序号
    public int stageIndex;
}

/// 成语布局设置项
public class LayoutIdiomItem
{
    /// 成语 - "" 为空
    public string idiom;
    /// 起始位置
    public Vector2 startPos;
    /// 成语方向 - 0:横 1:竖
    public int orient;
    /// 单词挖空位置组
    public List<int> wordsZone;
};

/// 位置，单词辅助类
public class IdiomPosWord
{
    /// 位置索引  - 最大值为3！！
    public int index;
    /// 字词
    public char word;
};

/// 相等比较器
public class IdiomPosWordComparer : IEqualityComparer<IdiomPosWord>
{
    public bool Equals(IdiomPosWord x, IdiomPosWord y)
    {
        // Reference equality handles the same object and both-null.
        if (x == y)
        {
            return true;
        }

        if (x == null || y == null)
        {
            return false;
        }

        return x.index == y.index && x.word == y.word ;
    }

    public int GetHashCode(IdiomPosWord item)
    {
        if (item == null)
        {
            return 0;
        }

        int hashWordIndex = item.word == '\0' ? 0 : item.word.GetHashCode();
        int hashPosIndex = item.index.GetHashCode();

        // Combines the character and position hashes, so entries that Equals treats as equal hash
        // alike.
        return hashWordIndex ^ hashPosIndex;
    }
}

/// CSV 布局模板数据项
public class LayoutTplItem
{
    /// 关卡
    public string level;
    /// 布局 - 每行一个成语：起始列 x，起始行 y，方向 (0:横 x+j, 1:竖 y-j)
    /// 示例：[2,6,0],[2,6,1],[5,6,1]
    public int[,] tpl;
};
