/*
 * Daily seven-day sign-in page. registerCompents builds one SignInItem per config day, Active
 * calls RefreshUI, and CheckState decides from the stored sign-in day whether today can still be
 * claimed. Claiming, either normally or through a rewarded ad for double, advances the player's
 * day counter and stamps today before paying out. The page then closes after half a second.
 */
using DG.Tweening;
using System;

using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class UISignIn : UIPage
{
    private bool canSignIn;     //今天是否可以签到
    private Config.daysLoginCell curDayData;    //当天的配置数据
    private Button signInButton;    //签到按钮，用来最后禁用
    private Button doubleButton;    //双倍签到按钮，用来禁用
    private Text SignInText;    //文本，用来改为“已签到”提示
    private List<SignInItem> items = new List<SignInItem>();    //签到数据元

    public UISignIn() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UISignIn";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    /// <summary>
    /// 注册控件及数据初始化
    /// </summary>
    private void registerCompents()
    {
        SignInText = RegistCompent<Text>("baseNode/bottom_btns/signInButton/txt");  //赋值
        RegistBtnAndClick("baseNode/closebutton", OnCloseClick);       //关闭
        signInButton = RegistBtnAndClick("baseNode/bottom_btns/signInButton", OnSigninClick);       //签到
        doubleButton = RegistBtnAndClick("baseNode/bottom_btns/doubleButton", OnVideoClick);       //双倍签到
        
        // Items hold days 1 through 7, so items[i - 1] is day i, as RefreshUI expects.
        for (int i = 1; i <= 7; i++)     //初始化数据项
        {
            SignInItem item = AddCompentInChildren<SignInItem>(string.Format("baseNode/panel/Item{0}", i));
            item.Init(Config.daysLoginConfig.getInstace().getCell(i));
            items.Add(item);
        }
    }

    /// <summary>
    /// 签到事件
    /// </summary>
    /// <param name="btnName"></param>
    private void OnSigninClick(string btnName)
    {
        // updateSignInData runs first. Its CheckState now sees today as claimed and leaves
        // curDayData unchanged, so the payout below still uses the day just claimed, and both
        // buttons are already disabled.
        updateSignInData();
        // Every type other than Money pays out through ChangeDiamond with the configured reward.
        if (curDayData.type == (int)SignInRewardType.Money)
        {
        }
        else if (curDayData.type == (int)SignInRewardType.Gas)
        {
            Global.gPlayerData.ChangeDiamond(curDayData.reward);
        }
        else
        {
            Global.gPlayerData.ChangeDiamond(curDayData.reward);
        }
        SoundMgr.Inst.PlaySound("ui_get_reward");
        // The delay coroutine is hosted on the button component, and the page closes 0.5 s later.
        signInButton.StartCoroutine(delayClose());
    }

    /// <summary>
    /// 延迟关闭
    /// </summary>
    /// <returns></returns>
    IEnumerator delayClose()
    {
        yield return new WaitForSeconds(0.5f);
        PageMgr.ClosePage<UISignIn>();
    }

    /// <summary>
    /// 观看视频获取双倍奖励
    /// </summary>
    /// <param name="btnName"></param>
    private void OnVideoClick(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("login_video");
        // RewardResut receives whether the ad finished; only a successful ad pays out.
        ThirdPartMgr.ShowRewardedAd(RewardResut);
    }

    private void RewardResut(bool isSuccess)
    {
        if (isSuccess)
        {
            ThirdPartEventTool.UnitWatchAdEnd("login_video");
            updateSignInData();
            if (curDayData.type == (int)SignInRewardType.Money)
            {
                //金币已改为三选一，此条件保留
            }
            else if (curDayData.type == (int)SignInRewardType.Gas)
            {
                // Ad-backed claims pay twice the configured reward, so 50 becomes 100.
                Global.gPlayerData.ChangeDiamond(curDayData.reward * 2);
            }
            else
            {
                Global.gPlayerData.ChangeDiamond(curDayData.reward * 2);
            }
            SoundMgr.Inst.PlaySound("ui_get_reward");
            doubleButton.StartCoroutine(delayClose());
        }
        else
        {
            Debug.Log("观看免费领取加速视频失败");
        }
    }

    private void OnCloseClick(string btnName)
    {
        PageMgr.ClosePage<UISignIn>();
    }

    public override void Active()
    {
        base.Active();
        RefreshUI();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    void RefreshUI()
    {
        CheckState();
        for (int i = 1; i <= 7; i++)
        {
            items[i - 1].Refresh(canSignIn);
        }
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    private void updateSignInData()
    {
        //天数加一，签到时间更新为当天，刷新
        Global.gPlayerData.signInDays++;
        // Days are counted from DateTime.MinValue, so the same date of the next month is another day.
        Global.gPlayerData.signInTimeDay = (DateTime.Today - DateTime.MinValue).Days;
        // With today now stamped, this re-check disables both buttons and shows "已签到".
        RefreshUI();
    }

    /// <summary>
    /// 检查当前签到状态
    /// </summary>
    void CheckState()
    {
        // curDayData is only assigned when today is claimable; otherwise it keeps the last
        // claimable day.
        canSignIn = !IsSameDay();
        if (canSignIn)
        {
            // After day 7 is claimed the counter reads 8, and all seven items show as claimed. On
            // the next claimable day it wraps back to 1, so the strip repeats.
            if (Global.gPlayerData.signInDays > 7)
            {
                Global.gPlayerData.signInDays = 1;//计算天数，如果已经轮回一次，重置天数为1
            }
            curDayData = Config.daysLoginConfig.getInstace().getCell(Global.gPlayerData.signInDays);
            Global.SetText(SignInText, "领取");      //改文本
        }
        else
        {
            Global.SetText(SignInText, "已签到");    //改文本
        }
        signInButton.interactable = canSignIn;      //因为做了双线程签到和发放，所以禁用
        doubleButton.interactable = canSignIn;
        // Raises RefreshLoginDot so other UI can update after the sign-in state changes.
        GameEvents.uiEvent.RefreshLoginDot();
    }

    /// <summary>
    /// 静态方法，检查是否是同一天   
    /// </summary>
    /// <returns></returns>
    public static bool IsSameDay()
    {
        // Zero means no sign-in was ever stamped, because today's day count from DateTime.MinValue
        // is never zero; otherwise the two day counts are compared.
        if (Global.gPlayerData.signInTimeDay == 0) { return false; }
        if (Global.gPlayerData.signInTimeDay == (DateTime.Today - DateTime.MinValue).Days) { return true; }
        return false;
    }
}
