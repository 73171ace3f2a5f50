/*
 * Shows the energy-recovery countdown when the player is short of energy and offers a rewarded ad
 * for more. Refresh fills in the remaining time. If energy is under the maximum, it starts a
 * one-second repeating timer named NotEnoughRecoverEnergy that keeps the label updated. Hide
 * destroys that same timer, and so does any tick that finds energy above zero; the shared name is
 * what ties these calls together. A successful ad adds energy, fires the physical-text refresh
 * event and closes the page.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIEnergyNotEnough : UIPage
{
    //关闭按钮
    private Button _btnClose;
    //获得体力按钮
    private Button _btnGetEnergy;

    private Text _txtEnergyCd;

    public UIEnergyNotEnough() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIEnergyNotEnough";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }


    void registerCompents()
    {
        //注册按钮点击事件
        _btnClose = RegistBtnAndClick("img_bgframe/closebutton", onBtnClose);

        _btnGetEnergy = RegistBtnAndClick("img_bgframe/btn_get_energy_ad", onBtnGetEnergyAd);

        _txtEnergyCd = RegistCompent<Text>("img_bgframe/text_recover_cd");

    }


    public override void Refresh()
    {
        base.Refresh();
        updateEnergyValue();
    }

    public override void Active()
    {
        base.Active();

    }

    public override void Hide()
    {
        base.Hide();
        TimerMgr.Instance.Destroy("NotEnoughRecoverEnergy");
    }

    void updateEnergyValue()
    {
        // Called once up front so the label is filled before the first timer tick a second later.
        updateEnergyCdTime();
        if (Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            TimerMgr.Instance.AddTimerRepeat("NotEnoughRecoverEnergy", 1f, updateEnergyCdTime);
        }
    }

    void updateEnergyCdTime()
    {
        // The returned remaining seconds are formatted as minutes for the label.
        int restTime = Global.gPlayerData.physicalUpdate();
        _txtEnergyCd.text = CSUtils.ChageSecondsToMinutes(restTime);

        if (Global.gPlayerData.physical > 0)
        {
            TimerMgr.Instance.Destroy("NotEnoughRecoverEnergy");
            PageMgr.ClosePage<UIEnergyNotEnough>();
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="btnName"></param>
    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIEnergyNotEnough>();
    }

    void onBtnGetEnergyAd(string btnName)
    {
        Debug.Log("onBtnGetEnergyAd");
        ThirdPartEventTool.UnitWatchAd("freestamina_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            UpdateReward();
            ThirdPartEventTool.UnitWatchAdEnd("freestamina_video");
        }
        else
        {
            Debug.Log("获得体力广告播放失败");
        }
    }
    /// <summary>
    /// 广告结束后 更新数据
    /// </summary>
    void UpdateReward()
    {
        Global.gPlayerData.addPhysical(GameDefine.AddEnergyOnce, false);
        if (GameEvents.uiEvent.RefreshPhysicalText != null)
        {
            GameEvents.uiEvent.RefreshPhysicalText();
        }
        PageMgr.ClosePage<UIEnergyNotEnough>();
    }
}
