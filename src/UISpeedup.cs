/*
 * Shows the player's remaining speed-up time and lets them add more by watching a rewarded ad or
 * paying diamonds. Each purchase adds SpeedAddTime scaled by the PowerUp07 buff, and the total is
 * capped at twelve such purchases. A one-second repeating timer under speedTimeKey refreshes the
 * countdown text while the page is visible. Refresh starts it, UpdateReward restarts it, and Hide
 * or a balance of zero stops it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UISpeedup : UIPage
{    
    private Button _btnClose;
    private Button _btnVideo;
    private Button _btnDiamond;
    private Text _NumText;
    private Text m_ConsumeDiamondText;
    //加速次数12
    public const int bucketCount = 12;
    /// <summary>
    /// Cap on iOwnSpeedBuffTime: with SpeedAddTime 120 and a 0.5 buff, one purchase adds 180
    /// seconds and the cap is 2160.
    /// </summary>
    private float m_MaxSpeedTime;
    private string speedTimeKey = "speedTimeKey";
    public UISpeedup() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UiSpeedup";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        float addtime = Config.globalConfig.getInstace().SpeedAddTime * (1 + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp07));
        // Computed here so the diamond check has a cap even before any reward has been granted.
        m_MaxSpeedTime = addtime * bucketCount;
        base.Awake(go);
        registerCompents();
        InitUI();
    }

    void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
        _btnVideo = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
        _btnDiamond = RegistBtnAndClick("Image/buttons/diamondbutton", onBtnDiamond);
        _NumText = RegistCompent<Text>("Image/num");
        m_ConsumeDiamondText = RegistCompent<Text>("Image/buttons/diamondbutton/Text");
    }

    private void InitUI()
    {
        int iDiamond = Config.globalConfig.getInstace().SpeedConsumeDiamond;
        Global.gPlayerData.JudgeDiamondIsFull(iDiamond);
        m_ConsumeDiamondText.text = iDiamond.ToString();
    }

    void UpdateTime()
    {
        // Only reads the stored time. When it has reached zero, the text is pinned to 0 and the
        // timer removes itself.
        _NumText.text = CSUtils.ChageSecondsToMinutes((int)Global.gPlayerData.iOwnSpeedBuffTime);

        if (Global.gPlayerData.iOwnSpeedBuffTime <= 0)
        {
            _NumText.text = CSUtils.ChageSecondsToMinutes(0);
            TimerMgr.Instance.Destroy(speedTimeKey);
        }
    }

    private void onBtnVideo(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("speedup_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    private void PlayComplete(bool isSuc)
    {
        Debug.Log("UISpeedUp.PlayComplete: " + isSuc);
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("speedup_video");
            UpdateReward();
        }
        else
        {
            Debug.Log("加速广告播放失败");
        }
    }

    private void onBtnDiamond(string btnName)
    {
        Debug.Log("onBtnDiamond");
        int iDiamond = Config.globalConfig.getInstace().SpeedConsumeDiamond;
        if (Global.gPlayerData.iOwnDiamond >= iDiamond)
        {
            float addtime = Config.globalConfig.getInstace().SpeedAddTime * (1 + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp07));

            // Payment is refused unless a full purchase fits under the cap. With the numbers above
            // and 2000 seconds owned, only 160 seconds of room remain, so nothing is charged.
            if (m_MaxSpeedTime - Global.gPlayerData.iOwnSpeedBuffTime < addtime)
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "已达最大加速时间上限！");
                return;
            }
            Global.gPlayerData.ConsumeDiamond(iDiamond);
            UpdateReward();
        }
        else
        {
            // Without enough diamonds, WebGL builds and builds with the diamond shop disabled only
            // show a prompt; other builds open the shop.
            if (Application.platform == RuntimePlatform.WebGLPlayer || !GameDefine.EnableDiamondShop)
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
            }
            else
            {
                PageMgr.ShowPage<UIDiamondShop>();
            }
        }
        // Runs on every path, refreshing the cost label.
        InitUI();
    }

    void UpdateReward()
    {
        float addtime = Config.globalConfig.getInstace().SpeedAddTime * (1 + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp07));
        // The cap is recomputed from the current buff. The ad path has no cap check of its own, so
        // it relies on the clamp below.
        m_MaxSpeedTime = addtime * bucketCount;
        Global.gPlayerData.iOwnSpeedBuffTime += addtime;
        if (Global.gPlayerData.iOwnSpeedBuffTime > m_MaxSpeedTime)
        {
            Global.gPlayerData.iOwnSpeedBuffTime = m_MaxSpeedTime;
        }
        GameEvents.uiEvent.RefreshSpeedTime();

        if (Global.gPlayerData.iOwnSpeedBuffTime > 0)
        {
            UpdateTime();
            // Any timer under the key is removed before a new one is added, so repeated rewards
            // leave a single repeating timer.
            TimerMgr.Instance.Destroy(speedTimeKey);
            TimerMgr.Instance.AddTimerRepeat(speedTimeKey, 1, UpdateTime);
        }

        // The earnings text is recalculated from the main menu page's current item list. That page
        // must already be registered in PageMgr.allPages under "UIMainMenu".
        List<GunItem> gunList = (PageMgr.allPages["UIMainMenu"] as UIMainMenu).mergeGunMgr._curItemList;
        GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(gunList));
        SoundMgr.Inst.PlaySound("ui_get_reward");
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="btnName"></param>
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UISpeedup>();
        PageMgr.ShowPage<UIMainMenu>();
    }

    public override void Refresh()
    {
        base.Refresh();
        _NumText.text = CSUtils.ChageSecondsToMinutes((int)Global.gPlayerData.iOwnSpeedBuffTime);
        if (Global.gPlayerData.iOwnSpeedBuffTime > 0)
        {
            TimerMgr.Instance.AddTimerRepeat(speedTimeKey, 1, UpdateTime);
        }
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();

        // Stops the countdown while the page is hidden; Refresh starts it again.
        TimerMgr.Instance.Destroy(speedTimeKey);
    }
}
