/*
 * Holds the 9x9 grid of word cells for a stage, loads stage data into it, tracks which cell has
 * focus and checks placed words against the stage's four-character idioms. Awake builds all 81
 * cells and binds its methods to GameEvents.uiEvent, so other UI code reaches the grid through
 * those delegates. initWordCells is the per-stage entry: it builds or resets the cells, loads the
 * stage JSON into stageData, finds idiom positions into stageIdiomsList, then picks a focus. Every
 * cell is addressed by the flat index y*9+x, and later calls such as checkAnswerWithCell and
 * autoMakeIdiomAnswer read that shared state.
 */
using UnityEngine;
using Game;
using System;
using System.Collections.Generic;
public class EditorMatrix : MonoBehaviour
{
    private static EditorMatrix _inst;
    public static EditorMatrix Inst
    {
        get
        {
            if (_inst == null)
            {
                // AddComponent runs Awake before it returns, so _inst is already this component
                // when the assignment here happens.
                _inst = GameRoot.Inst.RootObject.AddComponent<EditorMatrix>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// onFocusChanged receives the new index whenever focus moves; in the editor's config layouts
    /// onSetIdiomWordZone receives the index instead and focus stays where it is.
    /// </summary>
    public Action<int> onFocusChanged;
    public Action<int> onSetIdiomWordZone;

    StageData stageData;
    List<StageIdiomItem> stageIdiomsList;
    List<CellUnit> _wordList;
    /// <summary>
    /// -1 means no cell has focus; only setWordCellFocusIndex and autoFocusCell change it.
    /// </summary>
    int _focusIndex = -1;

    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
        _wordList = new List<CellUnit>();
        stageIdiomsList = new List<StageIdiomItem>();
        // Plain assignment replaces any earlier handler, so the EditorMatrix that woke most
        // recently receives these events.
        GameEvents.uiEvent.setWordCellFocus = setWordCellFocus;
        GameEvents.uiEvent.setWordCellFocusIndex = setWordCellFocusIndex;
        GameEvents.uiEvent.initWordCells = initWordCells;
        GameEvents.uiEvent.resetWordCells = resetrWordCells;
        GameEvents.uiEvent.copyCurStageData = copyCurStageData;
        GameEvents.uiEvent.getMatrixCurFocusIndex = () => _focusIndex;
        GameEvents.uiEvent.autoMakeIdiomAnswer = autoMakeIdiomAnswer;
        // Cells exist from Awake on, so initWordCells normally resets them rather than building
        // them again.
        initAllBaseCells();
    }

    void OnDestroy()
    {
        // Clearing the static lets the next Inst access add a fresh component.
        _inst = null;
    }

    void Update()
    {
    }

    /// <summary>
    /// Unlike resetrWordCells, this destroys the cell objects and empties the list, so the next
    /// initWordCells builds all 81 cells again.
    /// </summary>
    public void clearWordCells()
    {
        ClearCurCells();
        stageIdiomsList.Clear();
    }

    public void resetrWordCells()
    {
        stageIdiomsList.Clear();
        _wordList.ForEach(item =>
        {
            item.reset();
        });
    }

    public void setWordCellFocus(CellUnit cell)
    {
        // A cell that is not in the grid gives -1, which setWordCellFocusIndex ignores.
        int index = _wordList.IndexOf(cell);
        setWordCellFocusIndex(index);
    }

    public void setWordCellFocusIndex(int index)
    {
        // An out-of-range index changes nothing and raises no event.
        if (index < 0 || index >= _wordList.Count) return;
        // The game itself always moves the focus; only the editor's config layouts do not.
        if (LayoutSrcType.Random == EditorlUtil.layoutSrcType || SceneMgr.Inst.CurAcitveSceneName != "editorScene")
        {
            _focusIndex = index;
            // Every other cell loses focus, so only one cell shows it.
            for (int i = 0; i < _wordList.Count; i++)
            {
                _wordList[i].setFocus(index == i);
            }

            onFocusChanged?.Invoke(index);
        }
        else if (LayoutSrcType.Config == EditorlUtil.layoutSrcType)
        {
            onSetIdiomWordZone?.Invoke(index);
        }
    }

    public static StageData loadStageJson(int stageLevel)
    {
        // Stage files are text assets under Resources/Stages named by the level number; level 12
        // loads "Stages/12".
        TextAsset stageText = Resources.Load("Stages/" + stageLevel, typeof(TextAsset)) as TextAsset;
        return JsonUtility.FromJson<StageData>(stageText.text);
    }

    public StageData copyCurStageData()
    {
        // A round trip through JSON gives a separate object, so callers can change the copy
        // without touching stageData.
        return JsonUtility.FromJson<StageData>(JsonUtility.ToJson(stageData));
    }

    /// <summary>
    /// Puts the focused cell's right word in place with the first unused tile that carries it.
    /// When every such tile sits in a wrong cell, one is taken back from there first.
    /// </summary>
    public void autoMakeIdiomAnswer()
    {
        // Needs a focused cell, since _focusIndex indexes the list directly.
        CellUnit focusCell = _wordList[_focusIndex];
        string word = focusCell.getData().word;
        GameEvents.uiEvent.doFakeClickItem(word);
        // Text in the focused cell after the fake click means a tile was placed, and nothing more
        // is done.
        if (focusCell.getText().text != "")
            return;
        // Finds a cell that shows this word although its own right word is different.
        CellUnit wrongCell = _wordList.Find(cell => cell.getData() != null && cell.getData().word != word && cell.getText().text == word);
        // When no such cell exists, nothing happens; otherwise the cancel callback puts focus back
        // on the original cell before clicking again, so the second click fills that cell.
        wrongCell?.cancelAnswer(() =>
        {
            setWordCellFocus(focusCell);
            GameEvents.uiEvent.doFakeClickItem(word);
        }, false);
    }

    bool isInIdiom(StageIdiomItem item, int x, int y)
    {
        // Positions are stored as Vector2 floats, so they are cast to int for the comparison.
        return item.posArr.Exists(pos => (int)pos.x == x && (int)pos.y == y);
    }

    /// <summary>
    /// Focuses the empty blank that the most idioms cross (the first such one in the stage's
    /// word order), or clears the focus when no blank is left.
    /// </summary>
    public void autoFocusCell()
    {
        AutoFocusItem focusItem = null;
        List<WordData> wordDataArr = stageData.wordArr;
        for (int i = 0; i < wordDataArr.Count; i++)
        {
            WordData wordData = wordDataArr[i];
            // Skips cells that are not blanks and blanks that already hold a word.
            if (wordData.state != (int)CellState.Blank || getCellUnit(wordData.x, wordData.y).getText().text != "")
                continue;
            // Counts the stage idioms that pass through this blank.
            int count = stageIdiomsList.FindAll(item => isInIdiom(item, wordData.x, wordData.y)).Count;
            // A strictly greater count is needed, so ties keep the earlier word; counts 1, 2, 2
            // pick the second word.
            if (focusItem == null || count > focusItem.count)
            {
                focusItem = new AutoFocusItem();
                focusItem.word = wordData;
                focusItem.count = count;
                focusItem.index = i;
                // The grid index, not i, is what is focused, because focus indexes _wordList; a
                // word at (3,2) gives 2*9+3 = 21.
                focusItem.indexInGrid = wordData.y * 9 + wordData.x;
            }
        }
        if (focusItem == null)
        {
            // With no empty blank left, focus is cleared directly and onFocusChanged is not
            // raised.
            _focusIndex = -1;
            _wordList.ForEach(item => item.setFocus(false));
            return;
        }
        // In the editor's config layouts this only raises onSetIdiomWordZone and leaves
        // _focusIndex as it was.
        setWordCellFocusIndex(focusItem.indexInGrid);
    }

    /// <summary>
    /// A tile's word went into the focused cell: the focus moves on, and the first placement of
    /// the tutorial moves the guide to its second step.
    /// </summary>
    public void onAnswerPlaced()
    {
        autoFocusCell();
        if (Global.gPlayerData.getIsGuideSetp(1))
        {
            GuideMgr.Inst.nextGuide(true, true);
        }
    }

    /// <summary>
    /// Checks every idiom through the cell whose four cells all hold words: a right one locks as
    /// Correct, a wrong one marks its wrong words and shakes. When the last idiom turns right the
    /// stage ends after the success animation.
    /// </summary>
    public void checkAnswerWithCell(CellUnit cell)
    {
        WordData cellData = cell.getData();
        List<List<CellUnit>> rightList = new List<List<CellUnit>>();
        foreach (StageIdiomItem item in stageIdiomsList)
        {
            // Only idioms that contain the checked cell are judged.
            if (!isInIdiom(item, cellData.x, cellData.y))
                continue;
            List<CellUnit> cells = item.posArr.ConvertAll(pos => getCellUnit(pos));
            // An idiom with any empty cell is skipped, neither right nor wrong.
            if (cells.Exists(unit => unit.getText().text == ""))
                continue;
            if (cells.TrueForAll(unit => unit.checkAnswer()))
            {
                // Right cells are locked as Correct before isPass is computed below, so this check
                // counts them.
                cells.ForEach(unit => unit.getData().state = (int)CellState.Correct);
                rightList.Add(cells);
                continue;
            }
            cells.ForEach(unit =>
            {
                // Only the cells with wrong words are marked SetWordMiss, but all four cells of
                // the idiom shake.
                if (!unit.checkAnswer())
                    unit.getData().state = (int)CellState.SetWordMiss;
                unit.errorAnimation();
            });
        }
        // The whole stage passes only when every cell of every idiom is Correct, not just the
        // idioms judged here.
        bool isPass = stageIdiomsList.TrueForAll(item => item.posArr.TrueForAll(pos => getCellUnit(pos).getState() == (int)CellState.Correct));
        for (int i = 0; i < rightList.Count; i++)
        {
            for (int j = 0; j < rightList[i].Count; j++)
            {
                // Only the final cell of the final right idiom carries NextStage, so the stage
                // advances once; with two right idioms that is rightList[1][3].
                bool isLast = isPass && i == rightList.Count - 1 && j == rightList[i].Count - 1;
                // Each cell also receives its position j within the idiom.
                rightList[i][j].successAnimation(j, isLast ? GameEvents.common.NextStage : null);
            }
        }
    }

    public void initAllBaseCells()
    {
        // Cells are 69 units square.
        float width = 69;
        float height = 69;
        RectTransform myRect = transform.GetComponent<RectTransform>();
        Vector3 initPosition = new Vector3();
        // (69 - rect width) / 2 puts the centre of column 0 half a cell in from the rect's left
        // edge, measured from the rect's centre; y works the same way, so row 0 is the lowest row.
        initPosition.x = (width - myRect.rect.width) / 2.0f;
        initPosition.y = (height - myRect.rect.height) / 2.0f;
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                CellUnit word = ResourceMgr.CreateWordCell();
                word.transform.SetParent(transform);                
                word.setBlank();
                float posX = initPosition.x + (width * col);
                float posY = initPosition.y + (height * row);
                word.transform.localPosition = new Vector3(posX, posY, 0);
                word.transform.localScale = Vector3.one;
                GameObject wordObj = word.transform.gameObject;
                // Cells are added row by row, so the list index is row*9+col, matching the y*9+x
                // used everywhere else.
                _wordList.Add(word);
            }
        }
    }

    public void loadOriginStage(StageData stageJson)
    {
        List<WordData> wordDataArr = stageJson.wordArr;
        for (int i = 0; i < wordDataArr.Count; i++)
        {
            WordData wordData = wordDataArr[i];
            // A word at (4,1) goes into cell 1*9+4 = 13.
            int index = wordData.y * 9 + wordData.x;
            CellUnit item = _wordList[index];
            // The Unity object test skips a cell whose object has been destroyed.
            if (item)
            {
                item.transform.gameObject.SetActive(true);
                item.Init(wordData);
            }
        }
    }

    public CellUnit getCellUnit(Vector2 pos)
    {
        return getCellUnit((int)pos.x, (int)pos.y);
    }

    public CellUnit getCellUnit(int x, int y)
    {
        // x and y must lie in 0 to 8 for the flat index to name the intended cell.
        int index = y * 9 + x;
        return _wordList[index];
    }

    public WordData getDataForCurStageOfStr(Vector2 vec)
    {
        return getDataForCurStageOfStr((int)vec.x, (int)vec.y);
    }

    public WordData getDataForCurStageOfStr(int x, int y)
    {
        // Linear search of the stage words; the result stays null when no word sits at (x, y),
        // which is how setStageWordData stops at the grid edge and at gaps.
        WordData word = null;
        List<WordData> wordDataArr = stageData.wordArr;
        for (int i = 0; i < wordDataArr.Count; i++)
        {
            WordData wordData = wordDataArr[i];
            if (wordData.x == x && wordData.y == y)
            {
                word = wordData;
                break;
            }
        }
        return word;
    }

    public bool isIncludeIdiom(string idiom)
    {
        // The idioms are joined into one string and the candidate is searched for as a substring.
        string allIdiomStr = string.Join("", stageData.completeIdiom);
        return allIdiomStr.IndexOf(idiom) >= 0;
    }

    public void setStageWordData()
    {
        stageIdiomsList.Clear();
        WordData word0, word1, word2, word3;
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                // Pass 0 reads four words along x from (row, col) rightward; pass 1 reads four
                // along y downward from (row, col). From (2,5) these are (2,5)…(5,5) and
                // (2,5),(2,4),(2,3),(2,2).
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                    {
                        word0 = getDataForCurStageOfStr(row, col);
                        word1 = getDataForCurStageOfStr(row + 1, col);
                        word2 = getDataForCurStageOfStr(row + 2, col);
                        word3 = getDataForCurStageOfStr(row + 3, col);
                    }
                    else
                    {
                        word0 = getDataForCurStageOfStr(row, col);
                        word1 = getDataForCurStageOfStr(row, col - 1);
                        word2 = getDataForCurStageOfStr(row, col - 2);
                        word3 = getDataForCurStageOfStr(row, col - 3);
                    }
                    // A null means a position off the grid or without a word, so runs that leave
                    // the grid are dropped without a bounds check.
                    if (word0 != null && word1 != null && word2 != null && word3 != null)
                    {
                        string idiom = word0.word + word1.word + word2.word + word3.word;
                        if (isIncludeIdiom(idiom))
                        {
                            StageIdiomItem item = new StageIdiomItem();
                            item.posArr = new List<Vector2>();
                            item.idiom = idiom;
                            item.posArr.Add(new Vector2(word0.x, word0.y));
                            item.posArr.Add(new Vector2(word1.x, word1.y));
                            item.posArr.Add(new Vector2(word2.x, word2.y));
                            item.posArr.Add(new Vector2(word3.x, word3.y));
                            stageIdiomsList.Add(item);
                        }
                    }
                }
            }
        }
    }

    public void initWordCells(int stageId)
    {
        if (_wordList.Count == 0)
        {
            initAllBaseCells();
        }
        else
        {
            resetrWordCells();
        }
        // stageData must be set before setStageWordData and autoFocusCell, which both read it.
        StageData _stageJson = stageData = loadStageJson(stageId);
        // load stage from json
        loadOriginStage(_stageJson);
        setStageWordData();
        autoFocusCell();
    }

    private void destoryAllCells()
    {
        // Children are gathered into a list before any is destroyed, and Destroy takes effect at
        // the end of the frame, so the objects stay in the hierarchy until then.
        List<Transform> transList = new List<Transform>();
        foreach (Transform item in transform)
        { 
            transList.Add(item);
            Debug.Log(item.gameObject.name);
        }
        for (int i = 0; i < transList.Count; i++)
        {
            Transform child = transList[i];
            UnityEngine.Object.Destroy(child.gameObject);
        }       
    }

    public void ClearCurCells()
    {
        // The list is emptied at once while the objects themselves go at frame end.
        _wordList.Clear();
        destoryAllCells();
    }
}
