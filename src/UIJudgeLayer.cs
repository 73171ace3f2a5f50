/*
 * Runs a judging mini-game: a case from the judge config is shown with randomly picked figures and
 * evidence, and the player picks one of three answers. Awake loads each sprite set once and
 * registers updateJudgeQuestion as a uiEvent callback, so the result page can ask for a new
 * question. Each Refresh hides all figures, then updateJudgeQuestion picks a correct id and an
 * evidence id, builds and shuffles the answers and shows the figures for the case type. An answer
 * opens UIJudgeResult with whether it was right, and Hide moves the judge progress on and
 * refreshes the main menu buttons.
 */
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class AnswerData
{
    /// <summary>
    /// Original option slot, 1 to 3, kept after shuffling.
    /// </summary>
    public int index;
    /// <summary>
    /// Travels with the text through the shuffle, so button order never changes which answer is
    /// right.
    /// </summary>
    public bool isRight;
    public string str;
}

public class UIJudgeLayer : UIPage
{
    // Const Data
    Image divorceManNode;
    Image divorceBabyNode;
    Image shareLeftManNode;
    Image shareRightManNode;
    Image animalNode;
    Image itemNode;
    Image fatherHead;
    Image childHead;
    Text _textQuestion;
    Text suitorName;
    Text accusedName;
    List<Text> _answerTexts;

    // Data Param
    judgeUnlockCell judgeUnlockData;
    judgeTypeCell caseData;
    List<Sprite> itemArr;
    List<Sprite> headImgArr;
    List<Sprite> wifeImgArr;
    List<Sprite> farmerImgArr;
    List<Sprite> livestockArr;
    List<AnswerData> answerArr;

    int npcID;
    int correctID;
    int evidenceID;
    string npcStr;
    string plaintiffStr;

    public UIJudgeLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        this.uiPath = "UIPrefab/UIJudgeLayer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        JudgeUtils.init();
        registerCompents();
        initAllIconsArray();

        // UIJudgeResult's re-judge button calls this delegate to build a fresh question on this
        // still-open page.
        GameEvents.uiEvent.updateJudgeQuestion = updateJudgeQuestion;
    }

    public override void Active()
    {
        base.Active();
		SoundMgr.Inst.PlaySound("win");

    }

    public override void Hide()
    {
        base.Hide();
        // Passes the result of the last lookup, which may be null when no case was available.
        JudgeUtils.changeJudgeLevel(judgeUnlockData);
        GameEvents.uiEvent.updateMainMenuBtnStates.Invoke();
    }

    void registerCompents()
    {
        _answerTexts = new List<Text>();
        divorceManNode = RegistCompent<Image>("node_question/img_greenman");
        divorceBabyNode = RegistCompent<Image>("node_question/img_baby");
        fatherHead = RegistCompent<Image>("node_question/img_greenman/img_head");
        childHead = RegistCompent<Image>("node_question/img_baby/img_baby_head");
        shareLeftManNode = RegistCompent<Image>("node_question/img_famer02");
        shareRightManNode = RegistCompent<Image>("node_question/img_famer01");
        animalNode = RegistCompent<Image>("node_question/img_animal");
        itemNode = RegistCompent<Image>("node_question/img_item");
        suitorName = RegistCompent<Text>("node_question/img_name_bg02/text_name_02");
        accusedName = RegistCompent<Text>("node_question/img_name_bg01/text_name_01");
        _textQuestion = RegistCompent<Text>("node_question/img_dlg_bg/text_question");

        RegistBtnAndClick("btn_close", onBtnClose);
        // Buttons and their texts are paired by index 0 to 2; onBtnAnswer reads that index back
        // from the button name.
        for (int i = 0; i < 3; ++i)
        {
            RegistBtnAndClick("img_btns_bg/btn_answer_" + i, onBtnAnswer);
            _answerTexts.Add(RegistCompent<Text>("img_btns_bg/btn_answer_" + i + "/text"));
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        resetAllImagesVisible();
        updateJudgeQuestion();
    }

    void updateShareAndAdButtons()
    {
    }

    void enableAllButtons(bool enable)
    {
    }

    /// <summary>
    /// Each case type turns on only its own figures, so without this reset figures from a previous
    /// case would stay visible.
    /// </summary>
    void resetAllImagesVisible()
    {
        divorceManNode.gameObject.SetActive(false);
        divorceBabyNode.gameObject.SetActive(false);
        shareLeftManNode.gameObject.SetActive(false);
        shareRightManNode.gameObject.SetActive(false);
        animalNode.gameObject.SetActive(false);
        itemNode.gameObject.SetActive(false);
    }

    void initAllIconsArray()
    {
        itemArr = new List<Sprite>();
        headImgArr = new List<Sprite>();
        wifeImgArr = new List<Sprite>();
        livestockArr = new List<Sprite>();
        farmerImgArr = new List<Sprite>();
        answerArr = new List<AnswerData>();
        // Sprite counts set the id ranges: 7 items, 10 baby heads, 11 wives, 4 farmers and 4
        // animals; ids are 1-based and index these lists minus one.
        for (int i = 1; i <= 7; ++i)
        {
            var path = string.Format("UIAtlas/judge/item/item{0:D2}", i);
            itemArr.Add(Game.ResourceMgr.LoadSprite(path));
        }

        for (int i = 1; i <= 10; ++i)
        {
            var path = string.Format("UIAtlas/judge/baby/baby_{0:D2}", i);
            headImgArr.Add(Game.ResourceMgr.LoadSprite(path));
        }

        for (int i = 1; i <= 11; ++i)
        {
            var path = string.Format("UIAtlas/woman/{0:D2}", i);
            wifeImgArr.Add(Game.ResourceMgr.LoadSprite(path));
        }

        for (int i = 1; i <= 4; ++i)
        {
            var path = string.Format("UIAtlas/judge/farmer/{0:D2}", i);
            farmerImgArr.Add(Game.ResourceMgr.LoadSprite(path));
        }


        for (int i = 1; i <= 4; ++i)
            
        {
            var path = string.Format("UIAtlas/judge/animal/animal{0:D2}", i);
            livestockArr.Add(Game.ResourceMgr.LoadSprite(path));
        }
    }

    public void updateJudgeQuestion()
    {
        judgeUnlockData = JudgeUtils.isVisibleJudge();
        // With no unlocked case no figures or answers are set.
        if (judgeUnlockData != null)
        {
            caseData = JudgeUtils.getJudgeTypeData(judgeUnlockData.caseId);
            var judgeType = caseData.type;
            initJudgeData(judgeType);
        }
    }

    public void initJudgeData(int judgeType)
    {
        int iconCount = 0;
        // Only types 1, 2 and 3 draw ids; type 1 also draws the wife image for the accused.
        if (judgeType == 1)
        {
            int babyHeadCount = headImgArr.Count;
            int wifeHeadCount = wifeImgArr.Count;
            iconCount = babyHeadCount;
            correctID = CSUtils.randomInt(1, babyHeadCount);
            npcID = CSUtils.randomInt(1, wifeHeadCount);
        }
        else if (judgeType == 2)
        {
            int liveStockCount = livestockArr.Count;
            iconCount = liveStockCount;
            correctID = CSUtils.randomInt(1, liveStockCount);
        }
        else if (judgeType == 3)
        {
            int itemCount = itemArr.Count;
            iconCount = itemCount;
            correctID = CSUtils.randomInt(1, itemCount);
        }

        // About half the time the evidence matches the correct id; that choice also decides
        // whether option01 or option03 is the right answer.
        bool isSuit = (CSUtils.randomInt(1, 100) > 50);
        if (isSuit)
        {
            evidenceID = correctID;
        }
        else
        {
            // Lists every id except the correct one, e.g. 4 animals with correctID 2 gives
            // [1,3,4]; a draw of 1 to 3 minus one then indexes it, so the evidence differs from
            // the correct id.
            List<int> randomList = new List<int>();
            for (int i = 1; i <= iconCount; ++i)
            {
                if (correctID != i)
                {
                    randomList.Add(i);
                }
            }
            evidenceID = randomList[CSUtils.randomInt(1, iconCount - 1)-1];
        }

        // man01 and man02 are comma-separated name pools; one name is drawn from each for
        // plaintiff and accused.
        var splitArr = caseData.man01.Split(',');
        plaintiffStr = splitArr[CSUtils.randomInt(1, splitArr.Length) - 1];

        splitArr = caseData.man02.Split(',');
        npcStr = splitArr[CSUtils.randomInt(1, splitArr.Length) - 1];

        answerArr.Clear();
        for (int i = 1; i < 4; ++i)
        {
            var data = new AnswerData();
            var optionStr = "";
            if (i == 1)
            {
                optionStr = caseData.option01;
            }
            else if (i == 2)
            {
                optionStr = caseData.option02;
            }
            else if (i == 3)
            {
                optionStr = caseData.option03;
            }
            data.str = optionStr;
            // option02 is never right: matching evidence makes option01 right, a mismatch makes
            // option03 right.
            data.isRight = isSuit ? (i == 1) : (i == 3);
            data.index = i;
            answerArr.Add(data);

        }

        // Shuffled before the texts are written so the right answer's button varies.
        upsetAnswerWord();
        if (judgeType == 1)
        {
            judgeForDivorce();
        }
        else if (judgeType == 2)
        {
            judgeForLivestockLoss();
        }
        else if (judgeType == 3)
        {
            judgeForTheft();
        }

        // Button i shows answerArr[i], which matches the index onBtnAnswer later passes to
        // doAnswerQuestion.
        for (int i = 0; i < 3; i++)
        {
            _answerTexts[i].text = answerArr[i].str;
        }
    }


    void upsetAnswerWord()
    {
        // Sorting with a comparer that returns a random sign (1 for draws 1 to 4, 0 for 5, -1 for
        // 6 to 10) serves as the shuffle.
        answerArr.Sort((left, right) =>
        {
            int randNum = CSUtils.randomInt(1, 10);
            if (randNum < 5)
            {
                return 1;
            }
            else if (randNum == 5)
            {
                return 0;
            }
            else
            {
                return -1;
            }

        });
    }

    void judgeForDivorce()
    {

        divorceManNode.gameObject.SetActive(true);
        divorceBabyNode.gameObject.SetActive(true);
        shareRightManNode.gameObject.SetActive(true);

        _textQuestion.text = caseData.dialog;

        // The father shows the correct head and the baby the evidence head from the same set, so
        // the two match only when the evidence is right.
        fatherHead.sprite = headImgArr[correctID - 1];
        childHead.sprite = headImgArr[evidenceID - 1];
        suitorName.text = plaintiffStr;

        shareRightManNode.sprite = wifeImgArr[npcID - 1];
        accusedName.text = npcStr;
    }

    void judgeForLivestockLoss()
    {
        animalNode.gameObject.SetActive(true);
        shareLeftManNode.gameObject.SetActive(true);
        shareRightManNode.gameObject.SetActive(true);

        var questionDlg = caseData.dialog;
        // %1s takes the accused's name and %2s the name of the correct animal, while the picture
        // shows the evidence animal for comparison.
        questionDlg = questionDlg.Replace("%1s", this.npcStr);
        questionDlg = questionDlg.Replace("%2s", JudgeUtils.getLiveStockName(correctID));
        this._textQuestion.text = questionDlg;
        suitorName.text = plaintiffStr;
        var randomIdx = CSUtils.randomInt(0, farmerImgArr.Count - 1);
        shareLeftManNode.sprite = farmerImgArr[randomIdx];

        accusedName.text = npcStr;
        // The next index wraps around so the two farmers differ: with 4 images, left index 3 gives
        // right index 0.
        randomIdx = (randomIdx + 1) % farmerImgArr.Count;
        shareRightManNode.sprite = farmerImgArr[randomIdx];

        animalNode.sprite = livestockArr[evidenceID - 1];
    }
    void judgeForTheft()
    {
        shareLeftManNode.gameObject.SetActive(true);
        shareRightManNode.gameObject.SetActive(true);
        itemNode.gameObject.SetActive(true);

        var questionDlg = caseData.dialog;
        questionDlg = questionDlg.Replace("%1s", this.npcStr);
        // Here %2s names the correct item while itemNode shows the evidence item.
        questionDlg = questionDlg.Replace("%2s", JudgeUtils.getPropertyName(correctID));

        this._textQuestion.text = questionDlg;
        suitorName.text = plaintiffStr;
        var randomIdx = CSUtils.randomInt(0, farmerImgArr.Count - 1);
        shareLeftManNode.sprite = farmerImgArr[randomIdx];
        itemNode.sprite = itemArr[evidenceID - 1];

        accusedName.text = npcStr;
        randomIdx = (randomIdx + 1) % farmerImgArr.Count;
        shareRightManNode.sprite = farmerImgArr[randomIdx];
    }

    void doAnswerQuestion(int index)
    {
        Debug.Log("doAnswerQuestion: " + index);


        // The result page reads this bool as m_data to pick its win or lose layout.
        PageMgr.ShowPage<UIJudgeResult>(answerArr[index].isRight);

        
    }

    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIJudgeLayer>();
    }

    void onBtnAnswer(string btnName)
    {
        // The index is the text after the last underscore, e.g. "btn_answer_2" gives 2.
        var strArr = btnName.Split('_');
        int buttonIndex = int.Parse(strArr[strArr.Length - 1]);
        doAnswerQuestion(buttonIndex);
    }
}
