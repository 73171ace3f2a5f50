/*
 * Shows the stage-clear reward: Refresh sets the stage text, hides the video button when one stage
 * is passed and guide step 2 is active, and derives a bonus gun and a money bonus from the
 * player's highest gun. Accepting, paying diamonds or watching an ad all end in OnAcceptReward
 * with _bonusScale at 1, 3 or 4, which multiplies the money and, outside the guide, the number of
 * bonus guns before returning to the main menu.
 */
using Config;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILevelClear : UIPage
{
    Button m_AcceptButton;
    Button m_VideoButton;
    Button m_DiamondButton;
    Image _imgBonusMan;
    Text _textStageId;
    Text _textNameNum;
    Text _textBonusLevel;
    Text _textBonusMoney;

    int _bonusManId;
    /// <summary>
    /// Reward multiplier, reset to 1 on each refresh; the diamond and video paths raise it before
    /// paying out.
    /// </summary>
    int _bonusScale;
    //gem won't get from here.
    MoneyData m_curMoneyData;
    public UILevelClear() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
		this.uiPath = "UIPrefab/UILevelClear";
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

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        m_AcceptButton = RegistBtnAndClick("base/buttons/acceptbtn", OnAcceptReward);
        m_DiamondButton = RegistBtnAndClick("base/buttons/diamondbutton", OnDiamondClick);
        m_VideoButton = RegistBtnAndClick("base/buttons/videobutton", OnVideoClick);

        _imgBonusMan = RegistCompent<Image>("base/man");
        _textNameNum = RegistCompent<Text>("base/man/txt_name_num");
        _textBonusLevel = RegistCompent<Text>("base/man/imgLvBg/lv_text");
        _textStageId = RegistCompent<Text>("base/stageText");
        _textBonusMoney = RegistCompent<Text>("base/coinIcon/bonusnum");
    }

    public override void Refresh()
    {
        base.Refresh();

		// During this guide step the video choice is hidden and the guide advanced, leaving accept
		// or diamonds.
		if(Global.gPlayerData.iPassStage == 1 && Global.gPlayerData.getIsGuideSetp(2)){
            m_VideoButton.gameObject.SetActive(false);
            GuideMgr.Inst.nextGuide(true, true);

        }else{
            m_VideoButton.gameObject.SetActive(true);

        }
		
		

		SetStageText();
		InitRewordInfo();
    }

    protected override void onClosed()
    {
    }

    /// <summary>
    /// Sets the text
    /// </summary>
	private void SetStageText(){

		// The stage number comes from iUnlockStage, which is also sent with the finishstage event.
		int curStageId = Global.gPlayerData.iUnlockStage;

        Global.SetText(_textStageId, string.Format("恭喜完成第{0}关", curStageId), null, false);

        ThirdPartEventTool.TD_TypeNumberEvent(ThirdPartEventType.finishstage, Global.gPlayerData.iUnlockStage);
	}
    Config.CYlevelbonusCell GetRewardData()
    {
        

        int iMaxGunId = Global.gPlayerData.iMaxLockedGunId;
        var gConfig = CYlevelbonusConfig.getInstace();
        // Clamps to the last config row, e.g. max gun 30 with 25 rows reads row 25.
        iMaxGunId = Mathf.Min(iMaxGunId, gConfig.RowNum);
        return gConfig.getCell(iMaxGunId);
    }

    private void InitRewordInfo()
    {
        var bonusData = GetRewardData();

        int bonusManId = bonusData.man_level;
        int bonusMoney = bonusData.money_mount;


        var gunCell = gunConfig.getInstace().getCell(bonusManId);
        _bonusScale = 1;
        _bonusManId = bonusManId;
        _textBonusLevel.text = string.Format("{0}", bonusManId);
        _textNameNum.text = string.Format("{0}x{1}", gunCell.name, _bonusScale);
        var fileName = string.Format("{0:S}{1:D2}", "UIAtlas/man/", bonusManId);
        _imgBonusMan.sprite = Game.ResourceMgr.LoadSprite(fileName);
        _imgBonusMan.SetNativeSize();

        // Base money is the current earning value times 60 times money_mount, e.g. 10 × 60 × 5 =
        // 3000; the label shows this unscaled amount.
        var moneyData = PowerUpMgr.getEarningMoneyData()*60f*bonusMoney;
        m_curMoneyData = moneyData;
        _textBonusMoney.text = moneyData.getShowLabel();
    }

    private void doGetReward()
    {
        // Scaled in place; Refresh recomputes the base, so each opening scales a fresh value.
        m_curMoneyData *= _bonusScale;
        MoneyData oldValue = Global.gPlayerData.nOwnMoney;
        Global.gPlayerData.nOwnMoney += m_curMoneyData;
        // The listener is optional; the money is added either way.
        if (GameEvents.uiEvent.RefreshOwnMoneyText != null)
        {
            GameEvents.uiEvent.RefreshOwnMoneyText(oldValue, m_curMoneyData, true);
        }
        // Bonus guns are only created outside the guide, one per scale unit.
        if (!Global.gPlayerData.getIsGuide())
        {
            int curManId = _bonusManId;
            int count = _bonusScale;
            for(var i=0;i< count; i++)
                GameEvents.uiEvent.CreateGun(curManId, CreateGunType.UFOFreeGuns, (item) =>{
                    // A null item means no gun was placed; the gun is then counted in iUFOFreeGuns
                    // and its id stored in the main menu gun manager's delayCreateGunId.
                    if (item == null)
                    {
                        Global.gPlayerData.iUFOFreeGuns++;
                        UIMainMenu mainMenu = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
                        if (mainMenu != null)
                        {
                            mainMenu.mergeGunMgr.delayCreateGunId = curManId;
                        }
                    }
                });

        }

        SoundMgr.Inst.PlaySound("ui_get_reward");
    }

    void OnAcceptReward(string btnName)
    {
        doGetReward();
        // Guide pausing and its step event run only while the guide page is visible.
        if (Global.gPlayerData.getIsGuide() && PageMgr.isPageVisible<UIGuide>())
        {
            GuideMgr.Inst.pauseGuide();

            ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step3);
        }
        PageMgr.ClosePage<UILevelClear>();
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }

    void OnDiamondClick(string btnName)
    {
        // Priced from the offline-consume diamond setting; a paid accept triples money and guns.
        int diamondCount = Config.globalConfig.getInstace().GetOffLineConsumeDiamond;
        if (Global.gPlayerData.iOwnDiamond >= diamondCount)
        {
            Global.gPlayerData.ConsumeDiamond(diamondCount);
            _bonusScale = 3;
            OnAcceptReward(null);
        }
        else
        {
            if ((Application.platform == RuntimePlatform.Android) || (!GameDefine.EnableDiamondShop))
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
            }
            else
            {
                PageMgr.ShowPage<UIDiamondShop>();
            }
        }
    }

    void OnVideoClick(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("doublebonus_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);

    }

    void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            UpdateReward();
            ThirdPartEventTool.UnitWatchAdEnd("doublebonus_video");
        }
        else
        {
            Debug.Log("免费金币广告播放失败");
        }
    }

    void UpdateReward()
    {
        SoundMgr.Inst.PlaySound("ui_get_reward");
        // The ad reward is four times the base; OnAcceptReward then pays out and closes.
        _bonusScale = 4;
        OnAcceptReward(null);
    }

    void onBtnClose(string btnName)
    {
        doGetReward();
        PageMgr.ClosePage<UILevelClear>();
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }

}
