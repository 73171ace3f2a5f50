/*
 * Popup that upgrades one merged gun by a given number of levels. Refresh unpacks m_data as the
 * level count and a GunItem. It shows the current and target gun icons, names and levels, and sets
 * up the diamond button. The upgrade runs after a successful rewarded ad or after paying diamonds.
 * Both paths end in UpdateReward, which applies the upgrade, refreshes the earnings text from the
 * main menu's gun manager and closes the popup.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

public class UIGunLevelUp : UIPage
{
    Button _btnClose;
    Button _btnVideo;
    Button _btnDiamond;

    Image _curImage;
    Image _UpLevelImage;

    Text _DiamondText;
    Text _gunText;
    Text _gunhighText;

    /// <summary>
    /// Set in RefreshUI from m_data; UpdateReward relies on Refresh having run first.
    /// </summary>
    GunItem item;
    int upLv;

    Text _gunlv1;
    Text _gunlv2;

    public UIGunLevelUp() : base(UIType.PopUp, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/Uigunlevelup";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    private void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
        _btnVideo = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
        _btnDiamond = RegistBtnAndClick("Image/buttons/diamondbutton", onBtnDiamond);

        _curImage = RegistCompent<Image>("Image/gunbg/gun");
        _UpLevelImage = RegistCompent<Image>("Image/gunhighbg/gunhigh");

        _gunText = RegistCompent<Text>("Image/gunbg/gunname");
        _gunlv1 = RegistCompent<Text>("Image/gunbg/gunlv");

        _gunhighText = RegistCompent<Text>("Image/gunhighbg/gunhighname");
        _gunlv2 = RegistCompent<Text>("Image/gunhighbg/gunlv");

        _DiamondText = RegistCompent<Text>("Image/buttons/diamondbutton/Text");
    }

    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIGunLevelUp>();
    }

    private void onBtnVideo(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("freeupgrade_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    /// <summary>
    /// Only a successful ad logs the end event and grants the upgrade; a failure just logs and
    /// leaves the popup open.
    /// </summary>
    private void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("freeupgrade_video");
            UpdateReward();
        }
        else
        {
            Debug.Log("枪升级广告播放失败");
        }
    }

    void UpdateReward()
    {
        //执行升级
        item.upgradeGuns(upLv);
        // Earnings are read after the upgrade, so the UIMainMenu page and its gun manager must
        // already exist.
        GameEvents.uiEvent.RefreshEarningsText(PageMgr.GetPage<UIMainMenu>().mergeGunMgr.getEarnings());
        onBtnClose(null);
    }

    private void onBtnDiamond(string btnName)
    {
        Debug.Log("onBtnDiamond");
        int diamondCount = Config.globalConfig.getInstace().FreeUpGradeGunDiamond;
        // When short of diamonds, Android builds or a disabled shop get a short prompt instead of
        // the diamond shop page.
        if (Global.gPlayerData.iOwnDiamond >= diamondCount)
        {
            Global.gPlayerData.ConsumeDiamond(diamondCount);
            UpdateReward();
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

    void RefreshUI()
    {
        List<object> data = m_data as List<object>;

        // m_data must be a List<object> holding the level count as int at 0 and the GunItem at 1.
        this.upLv = (int)data[0];
        this.item = (GunItem)data[1];
        Config.gunCell gunCell = Config.gunConfig.getInstace().getCell(item.GunId);
        // Icon file numbers come from the config key of the gun's cell, padded to two digits: key
        // "7" with upLv 2 loads man/07 and man/09.
        var resultKey = CSUtils.getFirstIdWithValue(Config.gunConfig.getInstace().AllData, gunCell);

        string curIconPath = String.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(resultKey));
        string upIconPath = String.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(resultKey) + upLv);

        _curImage.sprite = Game.ResourceMgr.LoadSprite(curIconPath);
        _UpLevelImage.sprite = Game.ResourceMgr.LoadSprite(upIconPath);
        _curImage.SetNativeSize();
        _UpLevelImage.SetNativeSize();
        Global.SetText(_gunText, Config.gunConfig.getInstace().getCell(item.GunId).name, null, true);
        // The target name uses the cell at GunId + upLv, so that id must exist in the gun config.
        Global.SetText(_gunhighText, Config.gunConfig.getInstace().getCell(item.GunId + upLv).name, null, true);

        _gunlv1.text = "Lv" + item.GunId;
        _gunlv2.text = "Lv" + (item.GunId + upLv);

    }



    public override void Refresh()
    {
        base.Refresh();
        RefreshUI();

        InitUI();
    }

    void InitUI()
    {
        int diamondCount = Config.globalConfig.getInstace().FreeUpGradeGunDiamond;
        // The diamond button shows only when JudgeDiamondIsFull accepts the cost; the price text
        // is set either way.
        bool result = Global.gPlayerData.JudgeDiamondIsFull(diamondCount);
        _btnDiamond.gameObject.SetActive(result);
        _DiamondText.text = diamondCount.ToString();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
