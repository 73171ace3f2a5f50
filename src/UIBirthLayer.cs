/*
 * Shows the birth question page, with a random wife portrait, a random question and three answers.
 * Choosing an answer opens UIBirthResult. Awake initializes BirthUtils and MarryUtils, registers
 * the widgets and installs updateBirthQuestion as the uiEvent hook, so UIBirthResult can ask for a
 * new question. Refresh and that hook change the page only when BirthUtils returns a triggering
 * birth level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Config;




public class UIBirthLayer : UIPage
{

    private Image _wifeImg;
	private Text _textQuestion;

	private List<Text> _answerTexts;

	/// <summary>
	/// Holds the last birth level returned by getTriggerBirthItem. It is assigned only when that
	/// result is non-null.
	/// </summary>
	private Config.birthlevelCell _birthUnlockData;

	/// <summary>
	/// 生育界面.
	/// </summary>
	public UIBirthLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
	{
		uiPath = "UIPrefab/UIBirthLayer";
	}

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        BirthUtils.init();
        MarryUtils.init();
		registerCompents();


        // Replaces any earlier handler, so calls to GameEvents.uiEvent.updateBirthQuestion reach
        // the most recently awakened layer.
        GameEvents.uiEvent.updateBirthQuestion = updateBirthQuestion;
    }

    public override void Active()
    {
        base.Active();
        SoundMgr.Inst.PlaySound("win");
    } 

    public override void Hide()
    {
        base.Hide();
    }

	private void registerCompents ()
	{
        _answerTexts = new List<Text>();
        _wifeImg = RegistCompent<Image>("node_question/img_wife");
		_textQuestion = RegistCompent<Text>("node_question/img_dlg_bg/text_question");

		RegistBtnAndClick("btn_close", onBtnClose);
		// Registers buttons btn_answer_0 to btn_answer_2, and _answerTexts[i] belongs to button i.
		// onBtnAnswer reads the index back from the name's digit suffix, so the names must keep
		// that form.
		for(var i = 0; i < 3; ++i)
		{
			RegistBtnAndClick("img_bottom_bg/btn_answer_" + i, onBtnAnswer);
			_answerTexts.Add(RegistCompent<Text>("img_bottom_bg/btn_answer_" + i + "/text"));
		}
    }

    public override void Refresh()
    {
        base.Refresh();
        updateBirthQuestion();
    }

	private void updateShareAndAdButtons()
	{

    }

    private void enableAllButtons(bool enable)
	{
        
    }
    #region data
    private int getRandomWifeId()
    {
        // Builds a pool where each wife id appears once per count. For example, wives {id 3, count
        // 2} and {id 5, count 1} give [3, 3, 5].
        List<int> _wifeIdList = new List<int>();
        List<WifeChildInfo> wifeInfoList = Global.gPlayerData.wife;

        for (int i = 0; i < wifeInfoList.Count; ++i)
        {
            WifeChildInfo data = wifeInfoList[i];
            for (int j = 0; j < data.count; ++j)
            {
                _wifeIdList.Add(data.id);
            }
        }

        return CSUtils.randomArrayItems(_wifeIdList, 1)[0];
    }

    public void updateRandomWife()
    {
        wifeCell data = MarryUtils.getWifeData(getRandomWifeId());
        if (data != null)
        {
            Sprite sp = Game.ResourceMgr.LoadSprite("UIAtlas/woman/" + data.img);
            _wifeImg.sprite = sp;
            _wifeImg.SetNativeSize();
        }
    }

    public void updateRandomQuestion()
    {
        questionCell data = BirthUtils.getRandomQuestion();
        if (data != null)
        {
            _textQuestion.text = data.text;
        }

        // Skipped when no question was found, so the answers keep their text.
        for (int i = 0; data != null && i < 3; ++i)
        {
            string answer = "";
            // answer01 to answer03 fill the first three text slots in order.
            if (i == 0)
            {
                answer = data.answer01;
            }
            else if (i == 1)
            {
                answer = data.answer02;
            }
            else if (i == 2)
            {
                answer = data.answer03;
            }

            if (null != _answerTexts[i])
            {
                _answerTexts[i].text = answer;
            }
        }
    }

    public void updateBirthQuestion()
    {
        birthlevelCell data = BirthUtils.getTriggerBirthItem();
        if (data != null)
        {
            _birthUnlockData = data;

            updateRandomWife();
            updateRandomQuestion();
        }
    }

    private void doAnswerQuestion(int index)
    {
        Debug.Log("doAnswerQuestion: " + index);
        // Answer 0 asks for a girl, and answers 1 and 2 ask for a boy. The ChildType becomes the
        // page data that UIBirthResult casts back.
        PageMgr.ShowPage<UIBirthResult>(index == 0 ? ChildType.GIRL : ChildType.BOY);
    }

    #endregion

    #region event
    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIBirthLayer>();
    }

    void onBtnAnswer(string btnName)
	{
		// The index is the last '_'-separated part of the button name. For example, a name ending
		// in "_2" gives 2, which doAnswerQuestion maps to BOY.
		string [] parts = btnName.Split('_');
		var index = int.Parse(parts[parts.Length - 1]);
        doAnswerQuestion(index);
    }
    #endregion

}
