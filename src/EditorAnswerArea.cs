/*
 * Builds the on-screen answer cells for the current stage in the editor: it copies the stage's
 * word list, shuffles it, creates a cell under this object for every word not yet solved and keeps
 * those cells in _wordList. The instance is a lazy singleton attached to the editor root object.
 * Clearing both empties the list and destroys every child of this transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EditorAnswerArea : MonoBehaviour
{
    private static EditorAnswerArea _inst;
    public static EditorAnswerArea Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = EditorGameRoot.Inst.RootObject.AddComponent<EditorAnswerArea>();
            }
            return _inst;
        }
    }
    
    private List<Game.AnswerCellUnit> _wordList;
    #region MonoBehaviour methods
    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
        _wordList = new List<Game.AnswerCellUnit>();
    }
    void OnDestroy()
    {
        _inst = null;
    }
    // Update is called once per frame
    void Update()
    {

    }
    #endregion



    /// <summary>
    /// Insertion shuffle: each item goes into a random slot from 0 to the current count. For
    /// [A,B,C]: A gives [A], B at slot 0 gives [B,A], C at slot 1 gives [B,C,A]. The input list is
    /// left untouched.
    /// </summary>
    List<T> RandomSort<T>(List<T> list)
    {
        System.Random random = new System.Random();

        List<T> newList = new List<T>();

        foreach (var item in list)
        {
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;

    }
    public void clearAnswerCells()
    {
        ClearCurCells();
    }
    public void resetAnswerCells()
    {
        _wordList.ForEach(item => item.reset());
    }

    List<string> initAllBaseCells()
    {
        //生成全部的词
        List<Game.WordData> baseWordList = null;
        var stageData = GameEvents.uiEvent.copyCurStageData.Invoke();
        // Copies the stage's list so the shuffle never reorders stage data. Cells are made only
        // for words not in Correct state, and the returned list holds fillWord for those that are
        // also not Blank.
        baseWordList = stageData.wordArr.GetRange(0, stageData.wordArr.Count);
        baseWordList = RandomSort(baseWordList);
        List<string> userWords = new List<string>();
        for (int i = 0; i < baseWordList.Count; i++)
        {
            var wordInfo = baseWordList[i];
            if (wordInfo.state != (int)CellState.Correct)
            {
                Game.AnswerCellUnit unit = Game.ResourceMgr.CreateAnswerWordCell();

                unit.Init(wordInfo);

                unit.transform.SetParent(this.transform);
                unit.transform.localScale = Vector3.one;
                _wordList.Add(unit);
                //添加已标识的词（用户自定的字母集）
                if (wordInfo.state != (int)CellState.Blank)
                { userWords.Add(wordInfo.fillWord); }
            }
        }
        return userWords;
    }

    void initAnswerCells(int stageId = -1)
    {
        ClearCurCells();
        List<string> userWords = initAllBaseCells();
        for (int i = 0; i < userWords.Count; i++)
        {
            string str = userWords[i];
            for (int k = 0; k < _wordList.Count; k++)
            {
                if (_wordList[k].getData().word == str)
                {
                    break;
                }
            }
        }
    }

    void destoryAllCells()
    {
        // Children are collected into a list first so the transform is not changed while it is
        // being enumerated.
        List<Transform> needRemoves = new List<Transform>();

        foreach (Transform item in transform)
        {
            needRemoves.Add(item);
            Debug.Log(item.gameObject.name);
        }

        for (int i = 0; i < needRemoves.Count; i++)
        {
            Destroy(needRemoves[i].gameObject);
        }
    }

    public void ClearCurCells()
    {
        _wordList.Clear();
        destoryAllCells();
    }

}
