/*
 * Drives the in-level HUD: the stage title, the help button and the flying word-cell animation.
 * Awake hands some of its methods to GameEvents.uiEvent so other code can call them. Refresh
 * rebuilds the cells only when the unlocked stage has changed since the last build, then updates
 * the title and help button and locks the back button during the guide. The help button spends a
 * free tip when any remain and otherwise shows a rewarded ad. Either path ends in
 * autoMakeIdiomAnswer, and only when a cell is focused.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面UI
/// </summary>
public class UIGameLayer : UIPage
{
    //帮扶按钮
    private Button _btnHelp;
    //返回按钮
    private Button _btnBackMain;

    //帮扶引导图片
    private Image _imgTextHelpTips;
    //帮扶道具icon
    private Image _tipsIcon;
    //移动词块动画
    private Image _imgMoveCell;
    //词语文本
    private Text _textMoveCell;
    //免费提示次数
    private Text _freeCount;
    //第几关
    private Text StageText;
    //当前关卡id
    private int _curStageId;

    public UIGameLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIGameLayer";
        openMode = OpenMode.CloseGameMain;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        RegistBtnAndClick("btn_debugHelp", onBtnDebugHelp);
        _btnHelp = RegistBtnAndClick("btn_help", onBtnHelp);
        _btnBackMain = RegistBtnAndClick("btn_backMain", onBtnBackMain);
        _imgTextHelpTips = RegistCompent<Image>("img_text_help_tips");
        _imgMoveCell = RegistCompent<Image>("moveCell");
        _tipsIcon = RegistCompent<Image>("btn_help/icon");
        _freeCount = RegistCompent<Text>("btn_help/Text");
        _textMoveCell = RegistCompent<Text>("moveCell/text");
        StageText = RegistCompent<Text>("head/textStageLevel");

        _imgMoveCell.gameObject.SetActive(false);

        // Plain assignment replaces any handler already stored in these event fields, so
        // afterwards only this page's methods are called through them.
        GameEvents.uiEvent.PlayHurtAni = PlayeHurtAni;
        GameEvents.uiEvent.initGameCells = initGameCells;
        GameEvents.uiEvent.PlayCellMoveAni = PlayMoveCellAni;


        // An endless yoyo loop that slides the tip image to local x 50 and back, taking half a
        // second each way.
        var action = _imgTextHelpTips.transform.DOLocalMoveX(50, 0.5f).SetLoops(-1, LoopType.Yoyo);
        action.Play();
    }

    public override void Refresh()
    {
        base.Refresh();
        initGameCells();
        SetStageText();
        updateHelpBtn();
        //如果处于新手引导状态中 禁用返回首页按钮
        _btnBackMain.interactable = !Global.gPlayerData.getIsGuide();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        PageMgr.ClosePage<UIGuide>();
        base.Hide();
    }

    protected override void onOpened()
    {
        // Shows the guide page once this page has opened, but only while the player is in guide
        // mode.
        updateGuide();
    }

    public void initGameCells()
    {
        int curStageId = Global.gPlayerData.iUnlockStage;
        // _curStageId starts at 0, so the first call builds cells unless the unlocked stage is 0.
        // Repeated refreshes on the same stage skip the rebuild.
        if (_curStageId == curStageId)
        {
            return;
        }

        GameEvents.uiEvent.initWordCells(curStageId);
        GameEvents.uiEvent.initAnswerCells(curStageId);
        //设置关卡名
        SetStageText();

        // Stored only after both init events, so the next call compares against the stage that was
        // just built.
        _curStageId = curStageId;
    }


    public void resetGameCells()
    {
        GameEvents.uiEvent.resetWordCells();
        GameEvents.uiEvent.resetAnswerCells();
    }


    #region 帮助按钮
    /// <summary>
    /// 设置关卡名
    /// </summary>
    public void SetStageText()
    {
        int iStage = Global.gPlayerData.iUnlockStage;
        // For stage 3 this shows 第3关.
        StageText.text = "第" + iStage + "关";
    }
    /// <summary>
    /// 更新帮助
    /// </summary>
    void updateHelpBtn()
    {
        // With freeTipsNum at 2, the count label shows 2 next to the tips icon. At 0 or below, the
        // label hides and the icon switches to the video sprite, matching the ad path in
        // onBtnHelp.
        bool bFreeNumHasUsedUp = Global.gPlayerData.freeTipsNum <= 0;
        _freeCount.text = Global.gPlayerData.freeTipsNum.ToString();
        _freeCount.gameObject.SetActive(!bFreeNumHasUsedUp);

        string spriteName = bFreeNumHasUsedUp ? "UIAtlas/buttons/cy_video3" : "UIAtlas/buttons/cy_tips";
        _tipsIcon.sprite = Game.ResourceMgr.LoadSprite(spriteName);
        _tipsIcon.SetNativeSize();
    }


    #endregion

    #region 播放飘新ui
    public void PlayeHurtAni(float d, Vector3 world3dpos)
    {
    }
    #endregion

    /// <summary>
    /// 更新引导
    /// </summary>
    void updateGuide()
    {
        if (Global.gPlayerData.getIsGuide())
        {
            PageMgr.ShowPage<UIGuide>();
        }
    }


    void PlayMoveCellAni(GameObject src, GameObject dst, string word, System.Action cb)
    {
        SoundMgr.Inst.PlaySound("merge_gun");

        Image imgCell = _imgMoveCell;
        _textMoveCell.text = word;
        imgCell.gameObject.SetActive(true);
        imgCell.rectTransform.localEulerAngles = Vector3.zero;
        imgCell.transform.position = dst.transform.position;
        // The image is placed at dst and then at src to read both endpoints in its own anchored
        // coordinates, which the tween then interpolates.
        Vector2 dstPos = imgCell.rectTransform.anchoredPosition;
        imgCell.transform.position = src.transform.position;
        Vector2 tpos = imgCell.rectTransform.anchoredPosition;

        // Duration scales with distance, so the speed stays constant. For example, 600 units at a
        // MoveCellSpeed of 1200 take 0.5 seconds.
        var flyTime = Vector2.Distance(dstPos, tpos) / GameDefine.MoveCellSpeed;
        DOTween.To(() => tpos, x => tpos = x, dstPos, flyTime)
            .SetEase(Ease.OutSine)
            .OnUpdate(() =>
            {
                imgCell.rectTransform.anchoredPosition = tpos;
            })
            .OnComplete(() =>
            {
                imgCell.gameObject.SetActive(false);

                // The callback runs only after the image hides, and it is invoked without a null
                // check, so callers must pass one.
                cb();
            });
        imgCell.color = Color.white;
    }


    /// <summary>
    /// 回到主页
    /// </summary>
    /// <param name="btnName"></param>
    void onBtnBackMain(string btnName)
    {
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }

    private void onBtnHelp(string btnName)
    {
        // -1 means no cell is focused; a prompt asks the player to pick one, and no tip or ad is
        // spent.
        if (GameEvents.uiEvent.getMatrixCurFocusIndex() == -1)
        {
            UIRoot.CreatePromptText("UIPrefab/titleText", "请选中一个字块！");
            return;
        }

        if (Global.gPlayerData.freeTipsNum > 0)
        {
            Global.gPlayerData.freeTipsNum--;
            updateHelpBtn();
            //自动帮扶
            GameEvents.uiEvent.autoMakeIdiomAnswer();
            return;
        }
        ThirdPartEventTool.UnitWatchAd("getanswer_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }
    void PlayComplete(bool isSuc)
    {
        Debug.Log("PlayComplete: " + isSuc);
        if (isSuc)
        {
            GameEvents.uiEvent.autoMakeIdiomAnswer();
            ThirdPartEventTool.UnitWatchAdEnd("getanswer_video");
        }
        else
        {
            Debug.Log("自动提示广告播放失败");
        }
    }
    private void onBtnDebugHelp(string btnName)
    {
        if (GameEvents.uiEvent.getMatrixCurFocusIndex() == -1)
        {
            UIRoot.CreatePromptText("UIPrefab/titleText", "请选中一个字块！");
            return;
        }
        //自动帮扶
        GameEvents.uiEvent.autoMakeIdiomAnswer();
    }
}
