/*
 * Failure page shown when a round is lost. When m_data is set, it is read as a bool that picks
 * between a boss-damage message and an out-of-ammo message. Revive runs a rewarded ad and, on
 * success, closes only this page. Both back buttons share one handler that returns to the main
 * menu and clears the current gun scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFail : UIPage
{
    //复活
    Button ReviveBtn;
    Button BackBtn;
    Button BacksBtn;
    Text OutOfAmmoText;

    bool isBossFail;
    
    public UIFail() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIFail";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        //注册按钮点击事件
        ReviveBtn = RegistBtnAndClick("ReviveBtn", OnReviveClick);
        BackBtn = RegistBtnAndClick("BackBtn", OnBackClick);
        BacksBtn = RegistBtnAndClick("BacksBtn", OnBackClick);
        OutOfAmmoText = RegistCompent<Text>("OutOfAmmo");
    }

    public override void Refresh()
    {
        base.Refresh();
        if(m_data != null)
        {
            // The cast expects m_data to hold a boxed bool; a null m_data falls through to the
            // out-of-ammo message.
            isBossFail = (bool)m_data;
            if (isBossFail)
            {
                Global.SetText(OutOfAmmoText, "Need_More_Damage");
            }
            else
            {
                Global.SetText(OutOfAmmoText, "Out_Of_Ammo");
            }
        }
        else
        {
            Global.SetText(OutOfAmmoText, "Out_Of_Ammo");
        }
    }

    void OnReviveClick(string btnName)
    {
        //观看广告复活
        ThirdPartEventTool.UnitWatchAd("Revive");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }
    void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("Revive");
            PageMgr.ClosePage<UIFail>();
        }
    }

    void OnBackClick(string btnName)
    {
        PageMgr.ClosePage<UIFail>();
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
        shootManger.Inst.ClearCurGunScene();
    }

    public override void Active()
    {
        base.Active();
        //播放失败音乐
        SoundMgr.Inst.PlaySound("lose");
    }
}
