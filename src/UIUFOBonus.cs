/*
 * Offers one randomly chosen free bonus, shown with its icon and description, which the player
 * claims by paying GameDefine.UFODiamond diamonds or by watching a rewarded ad. Each Refresh draws
 * a new row from FreeBonusConfig by weight and stores its index in rewardID. GetReward later
 * grants exactly that row, so the prize shown and the prize granted are the same. A successful
 * claim closes the page; a failed ad or a shortage of diamonds leaves it open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIUFOBonus : UIPage
{
    private Image m_Icon;
    private Text m_DescTxt;
    private Text m_DiamondTxt;
    private Button m_VideoButton;
    private Button m_DiamondButton;
    
    //本次奖励ID
    private int rewardID;

    public UIUFOBonus() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIUFOBonus";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents()
    {
        m_DescTxt = RegistCompent<Text>("Image/Desc");
        RegistBtnAndClick("Image/closebutton", OnCloseClick);
        m_DiamondButton = RegistBtnAndClick("Image/buttons/diamondbutton", OnDiamondClick);
        m_VideoButton = RegistBtnAndClick("Image/buttons/videobutton", OnVideoClick);
        m_DiamondTxt = RegistCompent<Text>("Image/buttons/diamondbutton/Text");
        m_Icon = RegistCompent<Image>("Image/icon");
    }

    private void RefrshUI()
    {
        rewardID = GetID();
        // GetID returns -1 when no row can be drawn, for example when all weights are zero, so the
        // first row is used instead.
        if (rewardID < 0)
        {
            rewardID = 0;
        }
        Config.FreeBonusCell bonusCell = Config.FreeBonusConfig.getInstace().getCell(rewardID);

        m_Icon.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/spinbonus/" + bonusCell.iconname);
        m_Icon.SetNativeSize();
        Global.SetText(m_DescTxt, bonusCell.desc);

        m_DiamondTxt.text = GameDefine.UFODiamond.ToString();
    }

    /// <summary>
    /// Weighted draw: r is taken in [0, sum) and rows are walked with a running total. With weights
    /// 2, 3 and 5, sum is 10, and r = 4 passes row 0 (total 2) and lands on row 1 (total 5).
    /// </summary>
    int GetID()
    {
        int sum = 0;
        int iCount = Config.FreeBonusConfig.getInstace().RowNum;
        for (int i = 0; i < iCount; i++)
        {
            var cell = Config.FreeBonusConfig.getInstace().getCell(i);

            sum += cell.weight;
        }
        int r = UnityEngine.Random.Range(0, sum);
        int t = 0;
        for (int i = 0; i < iCount; i++)
        {
            var cell = Config.FreeBonusConfig.getInstace().getCell(i);

            t += cell.weight;
            if (r < t)
            {
                return i;
            }
        }
        return -1;
    }

    private void OnCloseClick(string btnName)
    {
        PageMgr.ClosePage<UIUFOBonus>();
    }

    private void OnDiamondClick(string btnName)
    {
        if (Global.gPlayerData.iOwnDiamond >= GameDefine.UFODiamond)
        {
            // Diamonds are taken before the reward is granted and the page is closed.
            Global.gPlayerData.ConsumeDiamond(GameDefine.UFODiamond);
            GetReward();
            OnCloseClick(null);
            SoundMgr.Inst.PlaySound("ui_get_reward");
        }
        else
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer || !GameDefine.EnableDiamondShop)
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
            }
            else
            {
                PageMgr.ShowPage<UIDiamondShop>();
            }
        }
    }

    private void OnVideoClick(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("ufo_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    private void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("ufo_video");
            GetReward();
            OnCloseClick(null);
            SoundMgr.Inst.PlaySound("ui_get_reward");
        }
        else
        {
            Debug.Log("转盘广告播放失败");
        }
    }

    /// <summary>
    /// 获得转盘奖励
    /// </summary>
    private void GetReward()
    {
        Config.FreeBonusCell cell = Config.FreeBonusConfig.getInstace().getCell(rewardID);
        if (cell.type == 1)
        {
            // Type 1 rows add their num to iOwnSpeedBuffTime5; every other type is treated as a
            // count of items to create.
            Global.gPlayerData.iOwnSpeedBuffTime5 += cell.num;
            GameEvents.uiEvent.RefreshSpeedTime();
            GameEvents.uiEvent.GlodRinEffect(true);
        }
        else
        {
            int freeDropGunLevel = PowerUpMgr.GetFreeDropGunLevel();
            for (int i = 0; i < cell.num; i++)
            {
                // Each item is requested at the free-drop level. When the callback receives null
                // instead of an item, iUFOFreeGuns is incremented for it.
                GameEvents.uiEvent.CreateGun(freeDropGunLevel, CreateGunType.UFOFreeGuns, (item) =>
                {
                    if (item == null)
                    {
                        Global.gPlayerData.iUFOFreeGuns++;
                    }
                });
            }
        }
    }
    
    public override void Refresh()
    {
        base.Refresh();

        RefrshUI();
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
