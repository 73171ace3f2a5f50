/*
 * Shows the reward popup for the player's highest locked gun. On Awake and on each Refresh it
 * looks up that gun's config row and fills in the icon, name, level and the money and diamond
 * bonus texts, and Active plays an unlock sound. The video button asks for a rewarded ad. Only a
 * successful ad grants the money and diamonds, read again from the same config row, before the
 * page closes. The close button and the backdrop close the page without a reward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game;

public class UILevelUp : UIPage {

    //private property
    private Button _btnClose;
    private Button m_VideoButton;
    private Image m_GunImage;
    private Text m_GunNameText;
    private Text m_MoneyText;
    private Text m_DiamondText;
    private Text m_GunlvText;
    private GameObject CurShow3DGuns;
    private GameObject effectNodeLvUp;
    private string m_manId = "";

    //constructed function
    public UILevelUp() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UiLevelup";
		topmode = UITopMode.AddTop;
    }

    //callback function
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        registerCompents();
        // Components must be registered first, because InitUI writes into the fields that
        // registerCompents fills.
        InitUI();
		
    }

    private void InitUI()
    {
        Config.gunCell curData = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
        // The icon file is named from this row's config key, not from the gun id. int.Parse throws
        // if that key is not numeric, and D2 pads it, so key 5 gives UIAtlas/man/05.
        string manId = CSUtils.getFirstIdWithValue(Config.gunConfig.getInstace().AllData, curData);
        string gunIcon = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(manId));
        m_GunImage.sprite = ResourceMgr.LoadSprite(gunIcon);
        m_GunImage.SetNativeSize();

        m_MoneyText.text = "+" + PowerUpMgr.getMoneydata(curData.sharebonus, curData.sharebonusunit).getShowLabel();
        m_DiamondText.text = "+"+curData.sharebonus02;
        Global.SetText(m_GunNameText, curData.name, null, true);
        m_GunlvText.text = "LV " + Global.gPlayerData.iMaxLockedGunId;

        m_manId = manId;
    }

    private void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
        m_VideoButton = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
        m_GunNameText = RegistCompent<Text>("Image/gunname");
        m_MoneyText = RegistCompent<Text>("Image/bonusbase/money/Text");
        m_DiamondText = RegistCompent<Text>("Image/bonusbase/diamond/Text");
        m_GunImage = RegistCompent<Image>("Image/gun");
        m_GunlvText = RegistCompent<Text>("Image/gunlv");
        effectNodeLvUp = transform.Find("Image/effectNode").gameObject;
        // The shaderbase node is a second close target, and its button is not kept in a field.
        RegistBtnAndClick("shaderbase", onBtnClose);

    }

    public override void Refresh()
    {
        base.Refresh();
        InitUI();
    }

    public override void Active()
    {
        base.Active();
        //播放解锁枪支音效
        SoundMgr.Inst.PlaySound("unlock_gun");
    }

    public override void Hide()
    {
        base.Hide();
    }

    //按钮事件
    //视频按钮点击：
    private void onBtnVideo(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("getlevel_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    private void PlayComplete(bool isSuc)
    {
        // Only a completed ad pays out; on failure the page stays open, with its buttons still
        // usable.
        if (isSuc)
        {
            UpdateReward();//解锁获取钱、钻石;
            ThirdPartEventTool.UnitWatchAdEnd("getlevel_video");
            PageMgr.ClosePage<UILevelUp>();
        }
        else
        {
            Debug.Log("获得新枪广告播放失败");
        }
    }

    void UpdateReward()
    {
        Config.gunCell curData = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);

        MoneyData money = PowerUpMgr.getMoneydata(curData.sharebonus, curData.sharebonusunit);

        // Captured before the addition so the money display receives both the old total and the
        // amount added.
        MoneyData lastMoney = Global.gPlayerData.nOwnMoney;

        //更新钱
        Global.gPlayerData.nOwnMoney += money;
        //更新钻石
        Global.gPlayerData.iOwnDiamond += curData.sharebonus02;

        GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, money, true);
        GameEvents.uiEvent.RefreshDiamondText(Global.gPlayerData.iOwnDiamond.ToString());
    }

    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UILevelUp>();
    }
}
