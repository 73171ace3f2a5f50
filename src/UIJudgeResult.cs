/*
 * Shows the verdict of a judge answer: Refresh reads m_data as a bool and shows either the win
 * text and reward buttons or the lose text and retry buttons. Rewards add physical points and
 * close both judge pages; the re-judge button closes only this page and asks the judge layer,
 * through its uiEvent callback, for a new question.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIJudgeResult : UIPage
{
    Image imgTextWin;
    Image imgTextLose;
    GameObject nodeWinBtns;
    GameObject nodeLoseBtns;

    public UIJudgeResult() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        this.uiPath = "UIPrefab/UIJudgeResult";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents()
    {
        nodeWinBtns = transform.Find("success_btns").gameObject;
        nodeLoseBtns = transform.Find("failed_btns").gameObject;

        imgTextWin = RegistCompent<Image>("img_text_win");
        imgTextLose = RegistCompent<Image>("img_text_lose");

        RegistBtnAndClick("success_btns/btn_get_reward", OnBtnGetReward);
        RegistBtnAndClick("success_btns/btn_double_reward", OnBtnGetDoubleReward);
        RegistBtnAndClick("failed_btns/btn_fail", OnBtnClose);
        RegistBtnAndClick("failed_btns/btn_fail_ad", OnBtnReJudge);
    }

    public override void Active()
    {
        base.Active();
        
    }

    public override void Refresh()
    {
        base.Refresh();
        updateJudgeInfo();
    }

    void updateJudgeInfo()
    {
        // m_data must be the bool UIJudgeLayer passes to ShowPage.
        bool isWin = (bool)m_data;
        nodeWinBtns.SetActive(isWin);
        nodeLoseBtns.SetActive(!isWin);
        imgTextWin.gameObject.SetActive(isWin);
        imgTextLose.gameObject.SetActive(!isWin);
    }

    void doAcceptReward(bool isDouble = false)
    {
        // The double button grants 2 points, the normal one 1.
        var reValue = (isDouble ? 2 : 1);
        Global.gPlayerData.addPhysical(reValue, false);
        GameEvents.uiEvent.RefreshPhysicalText();
        PageMgr.ClosePage<UIJudgeLayer>();
        PageMgr.ClosePage<UIJudgeResult>();
    }

    void OnBtnGetReward(string btnName)
    {
        doAcceptReward();
    }

    void OnBtnGetDoubleReward(string btnName)
    {
        doAcceptReward(true);
    }

    void OnBtnReJudge(string btnName)
    {
        // UIJudgeLayer stays open, so the callback it registered in Awake can redraw it with a new
        // case.
        PageMgr.ClosePage<UIJudgeResult>();
        GameEvents.uiEvent.updateJudgeQuestion();
    }

    void OnBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIJudgeResult>();
        // Giving up closes both pages, leaving the judge mini-game entirely.
        PageMgr.ClosePage<UIJudgeLayer>();
    }
}
