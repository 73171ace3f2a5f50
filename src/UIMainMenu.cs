/*
 * Drives the main merge screen: it binds prefab children to fields and click handlers, subscribes
 * to many GameEvents.uiEvent hooks and builds a MergeGunMgr over the gun grid node. Awake binds
 * the components first, then the events, then the timers and the initial button state, so later
 * handlers can rely on the cached fields. Most handlers read and write shared player state in
 * Global.gPlayerData, such as money, speed-buff time, free-gun counters, guide step and UFO
 * timers. Buying, free drops and UFO rewards all request a gun through CreateGun or CreateItem and
 * treat a null item in the callback as no gun placed. The guide finger, side panel, trash icon and
 * UFO are animated with DOTween or TweenPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Config;

/// <summary>
/// DestoryGun and RefreshFreeGetGun get the page instance back from PageMgr.allPages under the key
/// "UIMainMenu" instead of using this.
/// </summary>
public class UIMainMenu : UIPage
{
    /// <summary>
    /// Read-only access to the manager created in Awake; it is null until Awake has run.
    /// </summary>
    public MergeGunMgr mergeGunMgr
    {
        get { return _mergeGunMgr; }
    }

    /// <summary>
    /// Static handles to the buy, start and trash objects, assigned near the end of Awake so other
    /// code can reach them without a page reference; they hold whichever instance ran Awake last.
    /// </summary>
    public static GameObject BuyBtn;
    public static GameObject startGameBtn;
    public static GameObject TrashBtn;

    /// <summary>
    /// Seconds between free gun drops; Awake multiplies it once by (1 + PowerUp03 buff), so 20 with
    /// a 0.5 buff becomes 30, and the repeat timer is registered with that value.
    /// </summary>
    float m_TotalFreeDropGunTime = 20;
    /// <summary>
    /// TimerMgr key for the repeating free-drop timer registered in Awake.
    /// </summary>
    string freeDropGunKey = "freeDropGunKey";

    Vector3 moneyTextValue = new Vector3(0.2f, 0.2f, 0.2f);

    //界面元素
    private Button _btnLogin;
    private Button _btnAchive;
    private Button _btnSettings;
    private Button _btnExpand;
    private Button _btnLottery;
    private Button _btnJudge;
    private Button _btnMarry;
    private Button _btnHouse;
    private Button _btnBirth;
    private Button _btnPromotion;
    private Button _btnStartGame;
    private Button _btnOneKeyBuy;
    private Button _btnShop;
    private Button _btnSpeedUp;

    Button OpenSidePanelBtn;
    Button CloseSidePanelBtn;

    RectTransform OpenSideTwTrans;

    GameObject SidePageObject;

    Tween OpenOrCloseSideTween;

    private Image _houseImg;
    private Image _officerImg;
    private Image _imgPhysicStar;
    private Tween _physicMoveTween;

    private Image _btnTrash;
    private GameObject _bottomBtnNode;

    /// <summary>
    /// RefreshLoginDot sets the login dot and both expand dots together; InitShopRedDot sets the
    /// shop dot.
    /// </summary>
    private GameObject mExpandDotObj, mExpandDotObj1;
    private GameObject mLoginDotObj;
    private GameObject mLotteryDotObj;
    private GameObject mShopDotObj;

    private GameObject _wifeScrollContent;
    private GameObject _childScrollContent;
    private float _originWifeScrollWidth;
    private float _originChildScrollWidth;




    private Text _oneKeyBuyText;
    private Image _oneKeyBuyIcon;
    private Text _speedupCdText;

    private Image _speedupIcon;

    private Text _operateTips;
    private Text _txtEnergy;
    private Text _txtEnergyCd;
    private Text _expandText;


    // 新UI

    private Text _playerMoneyText;
    private Text _earningsText;
    private Text _diamondText;
    private Text _coinText;
    private Text moneyText;

    private Image fingerImg;

    private Tween _curMoveTween;
    private Tween _curFadeInTween;
    private Tween _curFadeOutTween;

    public Button m_UFOImg;

    private Text _mergeGunBuffText;
    private GameObject gunglodEffect;

    private GameObject UFOParObject;

    private GameObject btnSpeedUpDotObj;

    private Slider m_LvExpSlider;
    private Text m_LvText;

    private int _curGunId;//当前显示购买Ui图标是谁  需要进行计算

    Transform gunNodeTrans;

    TweenPosition UFOTween;


    /// <summary>
    /// UFO tween points in local space: ufoFrom to ufoTo is a 434-unit horizontal pass that
    /// UFOBonusTime plays over 5 seconds, and ufoOut lies further left as the exit target.
    /// </summary>
    private readonly Vector3 ufoFrom = new Vector3(-217, 360, 0);
    private readonly Vector3 ufoTo = new Vector3(217, 360, 0);
    private readonly Vector3 ufoOut = new Vector3(-440, 360, 0);

    private GameObject _MoneyEffect;
    private Animator _earningTextUpAni;
    private Transform _earningTrans;

    private MergeGunMgr _mergeGunMgr;
    private Tweener punchScale;
    /// <summary>
    /// Discounted price cached by RefreshBuyGunBtn for the button label; onBtnOneKeyBuy works out
    /// the price again instead of reading this.
    /// </summary>
    private MoneyData _curNeedBuyMoneyData;

    /// <summary>
    /// Only sets the prefab path and top mode; components and events are bound later in Awake.
    /// </summary>
    public UIMainMenu()
        : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMainMenu_new";
        topmode = UITopMode.AddTop;

    }

    bool _isSideBtnExpand = false;

    Vector3 _originSidePos;

    /// <summary>
    /// Order matters: registerCompents must run before anything touches cached fields such as
    /// OpenSideTwTrans, gunNodeTrans or the buy button. _mergeGunMgr must exist before its
    /// CreateGunItemGrid is subscribed to RefreshGunList, because that subscription binds to this
    /// particular instance.
    /// </summary>
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        registerEvent();

        // Read here because registerCompents has just assigned OpenSideTwTrans.
        _originSidePos = OpenSideTwTrans.localPosition;
        GameEvents.uiEvent.PlayEarningsTextUp += PlayEarningsTextUp;

        _mergeGunMgr = new MergeGunMgr();
        _mergeGunMgr.InitItem(gunNodeTrans);

        GameEvents.uiEvent.unLockGuns += ChangeGuns;
        GameEvents.uiEvent.RefreshFreeGetGun += RefreshFreeGetGun;
        // The free-drop interval grows with the PowerUp03 buff, which is read only at this point.
        m_TotalFreeDropGunTime *= (1 + PowerUpMgr.GetPowerUpBuff(
                                            PowerUpMgr.PowerUpEnum.PowerUp03));

        // Runs RefreshFreeDropGun every m_TotalFreeDropGunTime seconds under freeDropGunKey.
        TimerMgr.Instance.AddTimerRepeat(freeDropGunKey, m_TotalFreeDropGunTime,
            RefreshFreeDropGun);

        GameEvents.uiEvent.BeginDragGun += BeginDragGun;
        GameEvents.uiEvent.EndDragGun += EndDragGun;
        GameEvents.uiEvent.DestoryGun += DestoryGun;
        GameEvents.uiEvent.CombinationGun += CombinationGun;
        GameEvents.uiEvent.DragCreateGun += DragCreateGun;
        GameEvents.uiEvent.RefreshMissionRedDot += RefreshMissionRedDot;
        GameEvents.uiEvent.PlayVideoComplete += PlayVideoComplete;
        GameEvents.uiEvent.RefreshSpeedTime += RefreshSpeedTime;

        GameEvents.uiEvent.RefreshSpinDot += RefreshSpinDot;
        GameEvents.uiEvent.RefreshLoginDot += RefreshLoginDot;
        // Assigned with = rather than +=, so this page replaces any earlier guide start and end
        // handlers instead of adding to them.
        GameEvents.uiEvent.BeignMainGuide = guide;
        GameEvents.uiEvent.EndMainGuide = EndGuide;
        GameEvents.uiEvent.GlodRinEffect += GlodRinEffect;
        GameEvents.uiEvent.RefreshGunList += _mergeGunMgr.CreateGunItemGrid;
        GameEvents.uiEvent.DragOnDustbin += DoTrashAnim;

        // Per-frame tick from a shared event; Update uses it to refresh the shop dot about once
        // per second.
        GameEvents.common.UpdateEvent += Update;

        BuyBtn = _btnOneKeyBuy.gameObject;
        startGameBtn = _btnStartGame.gameObject;
        TrashBtn = _btnTrash.gameObject;

        HideAllRedDot();

        RefreshSpeedUpBtn();
        // Fills the buy button with the gun that PowerUpMgr reports as the best value, before
        // Refresh runs.
        RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveFish());

        UpdateBottomBtnIphoneXAdjust();
    }

  
    /// <summary>
    /// Looks up prefab children by path relative to the page root, caches them and hooks their
    /// click handlers. The speed-up countdown, physical star, side page, UFO node and earnings
    /// label all start hidden and are shown only by later handlers.
    /// </summary>
    void registerCompents()
    {
        gunNodeTrans = this.RegistCompent<Transform>("midNode/mergeBg/mansNode");
        _btnStartGame = RegistBtnAndClick("midNode/mergeBg/btn_startGame", onStartGameClick);
        _btnTrash = this.RegistCompent<Image>("midNode/bottom_btns/img_trash");
        _btnLottery = RegistBtnAndClick("midNode/btn_lottery", onBtnLottery);

        _btnOneKeyBuy = RegistBtnAndClick("midNode/bottom_btns/btn_onekey_buy", onBtnOneKeyBuy);
        _btnShop = RegistBtnAndClick("midNode/bottom_btns/btn_shop", onBtnShop);
        _btnSpeedUp = RegistBtnAndClick("midNode/bottom_btns/btn_speed", onBtnSpeedUp);

        _speedupCdText = this.RegistCompent<Text>("midNode/bottom_btns/btn_speed/cdText");
        _speedupCdText.gameObject.SetActive(false);
        _speedupIcon = this.RegistCompent<Image>("midNode/bottom_btns/btn_speed/icon");

        _bottomBtnNode = this.RegistCompent<RectTransform>("midNode/bottom_btns").gameObject;
        btnSpeedUpDotObj = this.RegistCompent<RectTransform>("midNode/bottom_btns/btn_speed/dot").gameObject;

        _btnLogin = RegistBtnAndClick("SidePage/Image/btn_checkin", onBtnLogin);
        _btnSettings = RegistBtnAndClick("SidePage/Image/btn_setting", onBtnSettings);

        OpenSidePanelBtn = RegistBtnAndClick("expandBg/btn_expand", OpenSidePanel);
        CloseSidePanelBtn = RegistBtnAndClick("SidePage/Image/btn_close", CloseSidePanel, false);
        // The SidePage root is itself registered as a button, so a tap on it also runs
        // CloseSidePanel.
        RegistBtnAndClick("SidePage",CloseSidePanel);

        SidePageObject = transform.Find("SidePage").gameObject;
        OpenSideTwTrans = this.RegistCompent<RectTransform>("SidePage/Image");
        // Stays hidden until OpenSidePanel activates it.
        SidePageObject.SetActive(false);

        fingerImg = this.RegistCompent<Image>("midNode/guideNode/guideImg");

        _imgPhysicStar = this.RegistCompent<Image>("img_physical");
        _imgPhysicStar.gameObject.SetActive(false);

        _oneKeyBuyIcon = this.RegistCompent<Image>("midNode/bottom_btns/btn_onekey_buy/mask/man_icon");
        _oneKeyBuyText = this.RegistCompent<Text>("midNode/bottom_btns/btn_onekey_buy/text_price");

        _playerMoneyText = this.RegistCompent<Text>("leftTopNode/img_gold_res_bg/Text_gold_num");
        _earningsText = this.RegistCompent<Text>("leftTopNode/img_gold_res_bg/Text_earn_speed");
        _diamondText = this.RegistCompent<Text>("leftTopNode/img_diamond_res_bg/Text_diamond_num");
        _coinText = this.RegistCompent<Text>("leftTopNode/img_coin_res_bg/Text_coin_num");
        
        gunglodEffect = this.RegistCompent<Transform>("GoldEffect/gun_gold").gameObject;

        mLoginDotObj = this.RegistCompent<Transform>("SidePage/Image/btn_checkin/dot").gameObject;
        mExpandDotObj = this.RegistCompent<Transform>("expandBg/btn_expand/dot").gameObject;
        mExpandDotObj1 = this.RegistCompent<Transform>("SidePage/Image/btn_close/dot").gameObject;
        mShopDotObj = this.RegistCompent<RectTransform>("midNode/bottom_btns/btn_shop/dot").gameObject;

        m_UFOImg = RegistBtnAndClick("ufoNode/ufoImg", OnUFOClick);

        // Visibility and the position tween act on the UFO button's parent, so the whole node
        // moves and hides as one.
        UFOParObject = m_UFOImg.transform.parent.gameObject;

        UFOParObject.SetActive(false);
        UFOTween = UFOParObject.GetComponent<TweenPosition>();

        _earningTextUpAni = this.RegistCompent<Animator>("midNode/mergeBg/showLabel/earningsLabel");

        // Serves as the pool template for PlayEarningsTextUp; the template itself stays hidden.
        _earningTrans = _earningTextUpAni.transform;
        _earningTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// GetAllGunEarnings forwards its amount to JudgeShowOfflinePage, which multiplies it by 60 and
    /// pairs it with minutes, so the amount is treated as a per-second rate.
    /// </summary>
    void registerEvent()
    {
        GameEvents.uiEvent.RefreshDiamondText += (string str) =>
        {
        };

        GameEvents.uiEvent.RefreshOwnMoneyText += (oldMoneyData, changeMoneyData, isPlayAnim) =>
         {
         };

        GameEvents.uiEvent.RefreshOwnCoinText += (str) =>
        {
        };

        GameEvents.uiEvent.RefreshEarningsText += (str) =>
        {
        };

        GameEvents.uiEvent.GetAllGunEarnings += (data) =>
        {
            JudgeShowOfflinePage(data);
        };

        GameEvents.uiEvent.RefreshBuyGunBtn  += RefreshBuyGunBtn;
        GameEvents.uiEvent.RefreshCurGun += RefreshCurGun3d;
        GameEvents.uiEvent.UFOBonusTime += UFOBonusTime;
        GameEvents.uiEvent.ShowUFOBonusTime += ShowUFOBonusTime;
        GameEvents.uiEvent.RefreshLvExp += RefreshLvExpSlider;


    }
   

    /// <summary>
    /// Restores guide progress, resumes the speed countdown and UFO state, runs any level-clear
    /// callback passed in m_data and recalculates the dots before the base refresh.
    /// </summary>
    public override void Refresh()
    {
        GuideMgr.Inst.InitGuide(Global.gPlayerData.guideStep);

        RefreshSpeedTime();
        RefreshUFO();
        RefreshLevelClearReward();
        InitAllRedDot();

        // On stage 1 the merge manager checks whether a guide step should begin.
        if (Global.gPlayerData.iPassStage == 1)
        {
            _mergeGunMgr.checkGuideStep();
        }

        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    float _curElapseTime = 0;
    /// <summary>
    /// Adds up frame time and refreshes the shop dot once the total reaches 1 second, then resets
    /// to 0 rather than subtracting, so the leftover fraction is lost: with 0.6-second frames it
    /// refreshes every second frame.
    /// </summary>
    void Update(float deltaTime)
    {
        _curElapseTime += deltaTime;
        if (_curElapseTime >= 1)
        {
            InitShopRedDot();
            _curElapseTime = 0;
        }
    }

    void updateUnlockBtnStates()
    {
      
    }

    void UpdateBottomBtnIphoneXAdjust() {
        // Shifts the row from its current position, so each call moves it down another 50 units;
        // Awake calls it once.
        if (CSUtils.IsIphoneXFamily())
        {

            Vector3 originBottomBtnPos = _bottomBtnNode.transform.localPosition;
            _bottomBtnNode.transform.localPosition = new Vector3(originBottomBtnPos.x, originBottomBtnPos.y - 50, originBottomBtnPos.z);//向下移动50
        }
    }

    /// <summary>
    /// Works out offline income from the time since Global.gPlayerData.LastOffLineTime, stored as
    /// DateTime ticks, and opens UIOffline when the result is positive. At guide step 8 or below it
    /// returns before anything else, so the free-gun cooldown is not advanced either.
    /// </summary>
    void JudgeShowOfflinePage(MoneyData data)
    {
        if(Global.gPlayerData.guideStep <= 8)
        {
            return;
        }

        var oldSec = Global.gPlayerData.LastOffLineTime;
        var nowSec = DateTime.Now.Ticks;
        // Ticks are divided by TicksPerSecond as a float and truncated to whole seconds for the
        // free-gun cooldown.
        int pastSeconds = (int)((nowSec - oldSec) / (float)TimeSpan.TicksPerSecond);
        UpdateFreeGetGunTime(pastSeconds);


        // The same interval in minutes; the cooldown has already been reduced even if the early
        // return below skips the offline page.
        var diffTime = (nowSec - oldSec) / (float)TimeSpan.TicksPerSecond / 60.0f;
        if (diffTime < 2)//小于2分钟不显示
        {
            return;
        }

        Debug.Log("diffTime = " + diffTime);

        MoneyData totalRevenue = 0;
        MoneyData totalData = data * 60;
        // Each offlineConfig row is a band from min_time to max_time in minutes with its own
        // revenue_multiple. The loop credits the part of diffTime that falls inside each band and
        // stops at the first band the absence does not pass beyond, which assumes rows ascend.
        // Example: diffTime 90 with bands 0–60 at 100 and 60–120 at 50 credits 60×100 + 30×50
        // per-minute units of data*60.
        for (int index = 1; index <= Config.offlineConfig.getInstace().RowNum; ++index)
        {
            var cell = Config.offlineConfig.getInstace().getCell(index);
            var minTime = cell.min_time;
            var maxTime = cell.max_time;
            var rate = cell.revenue_multiple;
            if (diffTime <= minTime)
            {
                break;
            }

            float limitTime = 0;
            if (diffTime >= maxTime)
            {
                limitTime = (maxTime - minTime);
            }
            else
            {
                limitTime = (diffTime - minTime);
            }

            MoneyData oneRevenue = totalData * limitTime * rate;
            totalRevenue += oneRevenue;
        }

        if (totalRevenue > 0)
        {
            // revenue_multiple acts as a percentage: the example's 7500 becomes 75 minutes of
            // income, which is then raised by the PowerUp06 buff.
            totalRevenue *= 0.01f;
            totalRevenue *= (1 + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp06));
            PageMgr.ShowPage<UIOffline>(totalRevenue);
        }
    }

    /// <summary>
    /// Counts the free-gun cooldown down by the elapsed seconds and clamps it at 0 so that
    /// InitShopRedDot's equality check can match. With 100 left, 130 elapsed gives 0 and 30 elapsed
    /// gives 70.
    /// </summary>
    public void UpdateFreeGetGunTime(int seconds)
    {
        if (Global.gPlayerData.fFreeGetGunTime > 0)
        {
            if (seconds >= Global.gPlayerData.fFreeGetGunTime)
            {
                Global.gPlayerData.fFreeGetGunTime = 0;
            }
            else
            {
                Global.gPlayerData.fFreeGetGunTime -= seconds;
            }
        }
    }

    void updateHouseImage()
    {
        var curCell = UnlockUtils.getHouse();
        if (curCell != null)
        {
            // The resource number is zero-padded to two digits, so resource 3 gives
            // "UIAtlas/buildings/03".
            var iconPath = string.Format("{0:S}{1:D2}", "UIAtlas/buildings/", curCell.resource);
            _houseImg.sprite = Game.ResourceMgr.LoadSprite(iconPath);
            _houseImg.SetNativeSize();
        }
    }

    void updateOfficerImage()
    {
    }

    private void RefreshCurGun3d()
    {
    }

    /// <summary>
    /// Starts the UFO's 5-second pass from ufoFrom to ufoTo and resets the on-screen countdown
    /// ShowUFOBonusTime to the GameDefine value.
    /// </summary>
    void UFOBonusTime()
    {
        UFOParObject.SetActive(true);
        UFOTween.from = ufoFrom;
        UFOTween.to = ufoTo;
        UFOTween.Reset();
        UFOTween.duration = 5;
        Global.gPlayerData.ShowUFOBonusTime = GameDefine.ShowUFOBounsTime;
    }

    /// <summary>
    /// Only a visible UFO is affected: it grants GetUFOBonusTime, retargets the tween from the
    /// current position to ufoOut and hides the node once the tween time has passed.
    /// </summary>
    void ShowUFOBonusTime()
    {
        if (UFOParObject.activeSelf)
        {
            Global.gPlayerData.UFOBonusTime += GameDefine.GetUFOBonusTime;
            UFOTween.from = UFOParObject.transform.localPosition;
            UFOTween.to = ufoOut;
            UFOTween.Reset();

            // Keeps the pass speed of 434 units per 5 seconds. From ufoTo (x 217) the 657-unit
            // trip takes about 7.6 s; from ufoFrom (x -217) the 223-unit trip takes about 2.6 s.
            float tDuration = ((UFOParObject.transform.localPosition - ufoOut).magnitude / 434f * 5);
            UFOTween.duration = tDuration;

            // One-shot timer matched to the tween length so the node hides as the UFO reaches
            // ufoOut; it destroys its own key once it fires.
            TimerMgr.Instance.AddTimer("UFOOUT", tDuration, () =>
            {
                UFOParObject.SetActive(false);
                TimerMgr.Instance.Destroy("UFOOUT");
            });
        }
    }

    /// <summary>
    /// A zero UFOBonusTime shows the UFO where it is and resets the countdown. Otherwise
    /// ShowUFOBonusTime sends away any visible UFO, which also grants another GetUFOBonusTime.
    /// </summary>
    void RefreshUFO()
    {
        if(Global.gPlayerData.UFOBonusTime == 0)
        {
            Global.gPlayerData.ShowUFOBonusTime = GameDefine.ShowUFOBounsTime;
            UFOParObject.SetActive(true);
        }
        else
        {
            ShowUFOBonusTime();
        }
    }

    void RefreshLevelClearReward()
    {
        (m_data as Action)?.Invoke();
    }

    /// <summary>
    /// Spawns a pooled copy of the earnings label, places it at pos with "+$" plus the amount, and
    /// returns it to the pool after 0.5 seconds.
    /// </summary>
    void PlayEarningsTextUp(string Txt ,Vector3 pos)
    {
        Transform _effectTr = PoolHelper.Inst.Spawn(_earningTrans);
        // Only copies without a parent are attached beside the template at unit scale; reused
        // copies keep their place in the hierarchy.
        if (_effectTr.parent == null)
        {
            _effectTr.SetParent(_earningTrans.parent);
            _effectTr.localScale = Vector3.one;
        }
        _effectTr.localPosition = pos;
        _effectTr.Find("Text").GetComponent<Text>().text = "+$" + Txt;
        PoolHelper.Inst.Recycle(_earningTrans, _effectTr, 0.5f);
    }

    /// <summary>
    /// Caches the gun id that onBtnOneKeyBuy will buy and finds that cell's key in the config to
    /// choose the icon. The key must parse as an int, so key "7" gives UIAtlas/man/07.
    /// </summary>
    void RefreshBuyGunBtn( int gunid)
    {
        _curGunId = gunid;
        var curCell = Config.gunConfig.getInstace().getCell(gunid);

        var headId = CSUtils.getFirstIdWithValue<string, Config.gunCell>(Config.gunConfig.getInstace().AllData, curCell);

        var iconPath = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse( headId));
        _oneKeyBuyIcon.sprite = Game.ResourceMgr.LoadSprite(iconPath);
        // Shop price times (1 − total buff 1): a price of 100 with a 0.2 buff shows 80.
        _curNeedBuyMoneyData = PowerUpMgr.getShopPirce(gunid) * (1- Global.gPlayerData.GetTotalBuffValue(1));
        _oneKeyBuyText.text = _curNeedBuyMoneyData.getShowLabel();
    }

    void PlayVideoComplete()
    {
    }

    void RefreshMergeGunBuff()
    {
        GameEvents.uiEvent.RefreshEarningsText(_mergeGunMgr.getEarnings());
    }

    /// <summary>
    /// Called after speed-buff changes, and RefreshMergeGunBuff is also called after gun removals,
    /// so the earnings label follows the current state.
    /// </summary>
    void RefreshSpeedTime()
    {
        RefreshSpeedUpBtn();
        RefreshMergeGunBuff();
    }

    /// <summary>
    /// With no buff time left the dot shows. Otherwise the dot hides and the 1-second
    /// GameMainSpeedUpKey timer is restarted; the old one is destroyed first so repeated calls
    /// leave only one timer.
    /// </summary>
    void RefreshSpeedUpBtn()
    {
        if (Global.gPlayerData.iOwnSpeedBuffTime <= 0)
        {
            btnSpeedUpDotObj.SetActive(true);
        }
        else
        {
            btnSpeedUpDotObj.SetActive(false);
            UpdateTime();
            TimerMgr.Instance.Destroy("GameMainSpeedUpKey");
            TimerMgr.Instance.AddTimerRepeat("GameMainSpeedUpKey", 1, UpdateTime);
        }
    }

    /// <summary>
    /// Writes the remaining buff time as text on each tick and swaps the countdown and icon only
    /// when the wrong one is showing. At zero it clears the text and stops its own timer. The value
    /// is only read here, never decremented.
    /// </summary>
    void UpdateTime()
    {
        _speedupCdText.text = CSUtils.ChageSecondsToMinutes((int)Global.gPlayerData.iOwnSpeedBuffTime);
        if (Global.gPlayerData.iOwnSpeedBuffTime <= 0)
        {
            if (_speedupCdText.gameObject.activeSelf)
            {
                _speedupCdText.gameObject.SetActive(false);
                _speedupIcon.gameObject.SetActive(true);
            }
            _speedupCdText.text = "";
            TimerMgr.Instance.Destroy("GameMainSpeedUpKey");
        }else
        {
            if (_speedupCdText.gameObject.activeSelf != true)
            {
                _speedupCdText.gameObject.SetActive(true);
                _speedupIcon.gameObject.SetActive(false);
            }
        }
    }

    void RefreshCollectRedDot()
    {
    }

    void RefreshMissionRedDot()
    {
    }

    void RefreshSpinDot()
    {
    }

    /// <summary>
    /// A single sign-in flag drives three dots, on the check-in button, the expand button and the
    /// side page's close button, so the hint shows whether the panel is open or closed.
    /// </summary>
    void RefreshLoginDot()
    {
        bool isLogin = UISignIn.IsSameDay();
        mLoginDotObj.SetActive(!isLogin);
        mExpandDotObj.SetActive(!isLogin);
        mExpandDotObj1.SetActive(!isLogin);
    }

    void RefreshLvExpSlider()
    {
        var curCell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv);

    }

    void HideAllRedDot()
    {
    }

    //初始化Ui
    void InitAllRedDot()
    {
        RefreshLoginDot();
        InitShopRedDot();
    }

    int getIsShowRedDot()
    {
        return 0;

    }

    #region UI控制

    #region Left
    private void DragCreateGun(int obj)
    {
      
    }

    /// <summary>
    /// Gives a light vibration on each merge.
    /// </summary>
    private void CombinationGun()
    {
        ShakePhone.ShakeLight();
    }

    /// <summary>
    /// After a gun is trashed it refreshes earnings and plays the drop effect 50 units above the
    /// trash icon. It then starts delayHideTrash, whose EndDragGun destroys that same timer. If UFO
    /// free guns are owed, it tries to place one.
    /// </summary>
    private void DestoryGun(GunItem item)
    {
        RefreshMergeGunBuff();
        Vector3 vec = new Vector3(0,50,0);
        Game.PlayEffect.PlayGameEffect(ObjType.gun_drop, vec, Vector3.forward, _btnTrash.gameObject, 2);
        TimerMgr.Instance.AddTimerRepeat("delayHideTrash", 1, EndDragGun);

        if (Global.gPlayerData.iUFOFreeGuns > 0)
        {
            // A gun id that RefreshFreeGetGun saved while the grid was full takes priority over
            // the usual free-drop level.
            int gunid = PowerUpMgr.GetFreeDropGunLevel();
            UIMainMenu gameMain = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
            if (gameMain != null && gameMain.mergeGunMgr.delayCreateGunId != -1)
            {
                gunid = gameMain.mergeGunMgr.delayCreateGunId;
            }   
            // Each successful placement uses up one owed gun; when the count reaches 0 the saved
            // id is reset to -1, so later drops use GetFreeDropGunLevel again.
            GameEvents.uiEvent.CreateGun(gunid, CreateGunType.UFOFreeGuns, (new_item) =>
            {
                if (new_item != null)
                {
                    Global.gPlayerData.iUFOFreeGuns--;
                    if(Global.gPlayerData.iUFOFreeGuns == 0)
                    {
                        gameMain.mergeGunMgr.delayCreateGunId = -1;
                    }
                }
            });
        }
    }

    private void EndDragGun()
    {
        TimerMgr.Instance.Destroy("delayHideTrash");
    }

    private void BeginDragGun()
    {

    }

    /// <summary>
    /// Works from iMaxLockedGunId rather than the gunId argument: it makes that the current gun,
    /// shows UILevelUp once it exceeds ShowUpLevelPanelNeedLv, and rechecks the shop dot, which
    /// depends on the same cell.
    /// </summary>
    void ChangeGuns(int gunId)
    {
        int maxGunId = Global.gPlayerData.iMaxLockedGunId;
        Global.gPlayerData.iCurUsedGunId = Global.gPlayerData.iMaxLockedGunId;
        var levelUpNeedLevel = Config.globalConfig.getInstace().ShowUpLevelPanelNeedLv;

        if(maxGunId > levelUpNeedLevel)
        {
            PageMgr.ShowPage<UILevelUp>();
        }

        InitShopRedDot();
    }

    /// <summary>
    /// Timer callback registered in Awake. It is skipped before guide step 8; otherwise it requests
    /// a free gun at GetFreeDropGunLevel and ignores whether one was placed.
    /// </summary>
    public void RefreshFreeDropGun()
    {
        if(Global.gPlayerData.guideStep < 8)
        {
            return;
        }
        int gunid = PowerUpMgr.GetFreeDropGunLevel();
        Debug.Log("RefreshFreeDropGun  gunid=" + gunid);
        GameEvents.uiEvent.CreateGun(gunid, CreateGunType.FreeGuns, (item) =>
        {
            
        });
    }
    
    /// <summary>
    /// Places a shop gun at no cost. On success it counts the gun as bought; buyGunsNum is indexed
    /// by gunId − 1, so ids start at 1. When the grid is full, the gun is owed as a UFO free gun
    /// and its id is saved so DestoryGun can place it once a slot opens.
    /// </summary>
    void RefreshFreeGetGun( int gunId)
    {
        GameEvents.uiEvent.CreateGun(gunId, CreateGunType.ShopBuy, (item) =>
        {
            if (item != null)
            {
                Global.gPlayerData.buyGunsNum[gunId - 1] += 1;
                RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveFish());
            }else
            {
                Global.gPlayerData.iUFOFreeGuns++;
                UIMainMenu gameMain = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
                if (gameMain != null)
                {
                    gameMain.mergeGunMgr.delayCreateGunId = gunId;
                }
            }
        });
        // Rechecked right after the request, whether or not the callback has run yet.
        InitShopRedDot();
        
    }

    private void InitShopRedDot()
    {
        // The dot shows only when the cooldown is exactly 0 and the highest unlocked gun's
        // bonusfish_level is not -1; every other case hides it.
        if (Global.gPlayerData.fFreeGetGunTime == 0)
        {
            var cell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
            if(cell.bonusfish_level != -1)
            {
                mShopDotObj.SetActive(true);
                return;
            }
        }
        mShopDotObj.SetActive(false);
    }

    #endregion
    #region Top

    // 金币飞图标
    public void GlodRinEffect( bool isShow)
    {
        gunglodEffect.SetActive(isShow);
    }

    /// <summary>
    /// Reacts only when isOn changes, so repeated drag-over events don't restart the tween. The
    /// icon grows to TrashScale (1.1) with an overshooting ease and shrinks back to 1.
    /// </summary>
    public void DoTrashAnim(bool isOn)
    {
        if(isOn != isOnTrash)
        {
            isOnTrash = isOn;

            if (isOnTrash)
            {
                _btnTrash.transform.DOScale(TrashScale, 0.3f).SetEase(Ease.OutBack);
            }
            else
            {
                _btnTrash.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InBack);
            }
        }

    }

    #endregion

    #region Left

    bool isOnTrash = false;

    Vector3 TrashScale = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// Finds both endpoints in the finger's anchored space by moving the finger onto each object's
    /// world position, reading anchoredPosition back and adding the offset. The target is read
    /// first and the start last, so the finger is left at the start. A local copy is then tweened
    /// for 1 second, written to the finger on each update, and cb runs at the end.
    /// </summary>
    private void fingerMove(GameObject item1 , GameObject item2, Action cb = null, Vector2 offset1 = default(Vector2), Vector2 offset2 = default(Vector2))
    {
        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
        }

        fingerImg.transform.position = item2.transform.position;
        Vector2 targetPos = fingerImg.rectTransform.anchoredPosition;
        targetPos = targetPos + offset2;
        fingerImg.rectTransform.anchoredPosition = targetPos;

        fingerImg.transform.position = item1.transform.position;
        Vector2 fingerPos = fingerImg.rectTransform.anchoredPosition;
        fingerPos = fingerPos + offset1;
        fingerImg.rectTransform.anchoredPosition = fingerPos;

        _curMoveTween = DOTween.To(() => fingerPos, (x) => fingerPos = x, targetPos, 1);
        fingerImg.color = Color.white;
        _curMoveTween.SetEase(Ease.OutSine);
        _curMoveTween.OnUpdate(() =>
        {
            fingerImg.rectTransform.anchoredPosition = fingerPos;
        });
        _curMoveTween.OnComplete(()=> {
            cb?.Invoke();
        });
    }

    /// <summary>
    /// Puts the finger on item1 and fades its alpha from 0 to 1 over 0.3 s by tweening a captured
    /// colour, then calls cb.
    /// </summary>
    private void fingerFadeIn(GameObject item1,  Action cb = null)
    {
        if (_curFadeInTween != null)
        {
            _curFadeInTween.Kill();
        }

        fingerImg.transform.position = item1.transform.position;

        var color0 = Color.white;
        var color1 = new Color(1 ,1 ,1 ,0);
        _curFadeInTween = DOTween.To(() => color1, (x) => color1 = x, color0, 0.3f);
        _curFadeInTween.SetEase(Ease.InSine);
        _curFadeInTween.OnUpdate(() =>
        {
            fingerImg.color = color1;
        });
        _curFadeInTween.OnComplete(()=> {
            cb?.Invoke();
        });
    }

    /// <summary>
    /// Fades from opaque to clear over 0.5 s without moving the finger, then calls cb.
    /// </summary>
    private void fingerFadeOut( Action cb = null)
    {
        if (_curFadeOutTween != null)
        {
            _curFadeOutTween.Kill();
        }

        var color0 = new Color(1, 1, 1, 0);
        var color1 = Color.white;
        _curFadeOutTween = DOTween.To(() => color1, (x) => color1 = x, color0, 0.5f);
        _curFadeOutTween.SetEase(Ease.InSine);
        _curFadeOutTween.OnUpdate(() =>
        {
            fingerImg.color = color1;
        });
        _curFadeOutTween.OnComplete(()=> {
            cb?.Invoke();
        });
    }

    /// <summary>
    /// Repeats fade in, move and fade out without end: each fade-out completion calls this method
    /// again, which first kills the previous tweens. The loop stops only when KillMergeGuideTweens
    /// stops the running step, for example through EndGuide.
    /// </summary>
    void loopFingerGuide(GameObject item1 , GameObject item2, Vector2 offset1 = default(Vector2), Vector2 offset2 = default(Vector2))
    {
        KillMergeGuideTweens();

        fingerFadeIn(item1, () => {
            fingerMove(item1, item2, () => {
                fingerFadeOut(() => {
                    loopFingerGuide(item1, item2, offset1, offset2);
                });
            }, offset1, offset2);

        });
    }

    /// <summary>
    /// Kills and clears all three guide tweens; in DOTween, killing a tween before it finishes
    /// skips its OnComplete, so the next loop step never starts.
    /// </summary>
    void KillMergeGuideTweens() {
        if (_curFadeInTween != null)
        {
            _curFadeInTween.Kill();
            _curFadeInTween = null;
        }

        if (_curFadeOutTween != null)
        {
            _curFadeOutTween.Kill();
            _curFadeOutTween = null;
        }

        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
            _curMoveTween = null;
        }

    }

    /// <summary>
    /// Resets the finger's rotation and moves it from item1 to item2 over 1 second, restarting in
    /// an endless loop.
    /// </summary>
    void mergeFingerGuide(GameObject item1, GameObject item2)
    {
        fingerImg.rectTransform.localEulerAngles = Vector3.zero;
        fingerImg.transform.position = item2.transform.position;
        Vector2 targetPos = fingerImg.rectTransform.anchoredPosition;

        fingerImg.transform.position = item1.transform.position;
        Vector2 fingerPos = fingerImg.rectTransform.anchoredPosition;

        Tween _mergeFingerMoveTween = DOTween.To(() => fingerPos, (x) => fingerPos = x, targetPos, 1);//正在合成
        _mergeFingerMoveTween.SetEase(Ease.InSine);
        _mergeFingerMoveTween.SetLoops(-1, LoopType.Restart);
        _mergeFingerMoveTween.OnUpdate(() =>
        {
            fingerImg.rectTransform.anchoredPosition = fingerPos;
        });
    }

    /// <summary>
    /// A finger that is already visible means a guide is running, so the call is ignored until
    /// EndGuide hides it.
    /// </summary>
    void guide(GameObject item1, GameObject item2, Vector2 offset1 = default(Vector2), Vector2 offset2 = default(Vector2))
    {
        if (fingerImg.gameObject.activeSelf)
        {
            return;
        }

        fingerImg.gameObject.SetActive(true);
        loopFingerGuide(item1, item2, offset1, offset2);
    }

    void EndGuide()
    {
        fingerImg.gameObject.SetActive(false);
        KillMergeGuideTweens();
    }

    void ShowPhysicIconFlyAction(Action cb)
    {
        //#行动力飞动画
        if (_physicMoveTween != null)
        {
            _physicMoveTween.Kill();
        }

        // Flies the star from uiMoneyGroup._PhysicStarImg to the start button along a Catmull-Rom
        // curve through the midpoint shifted 100 units left. Over 1.5 s it scales from 0.4 to 1
        // and spins three full turns (−1080°). Both endpoints are read as localPosition after
        // placing the star at each world position.
        var start = uiMoneyGroup._PhysicStarImg;
        _imgPhysicStar.gameObject.SetActive(true);
        _imgPhysicStar.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        _imgPhysicStar.transform.position = _btnStartGame.transform.position;
        Vector3 ToPosition = _imgPhysicStar.transform.localPosition;

        _imgPhysicStar.transform.position = start.transform.position;
        Vector3 FromPosition = _imgPhysicStar.transform.localPosition;

        Vector3 dir = ToPosition - FromPosition;

        Vector3[] path = new Vector3[3];
        path[0] = FromPosition;
        path[1] = FromPosition + dir / 2 + new Vector3(-100, 0, 0);
        path[2] = ToPosition;
        float time = 1.5f;
        _physicMoveTween = _imgPhysicStar.transform.DOLocalPath(path, time, PathType.CatmullRom, PathMode.Full3D, 10)
                                                                            .OnComplete(() =>
                                                                            {
                                                                                _imgPhysicStar.gameObject.SetActive(false);
                                                                                _btnStartGame.interactable = true;

                                                                                cb?.Invoke();
                                                                            });
        // The start button stays disabled until the path completes, which blocks a second start
        // during the flight.
        _btnStartGame.interactable = false;
        _physicMoveTween.SetEase(Ease.OutSine);

        TweenScale.Begin(_imgPhysicStar.gameObject, time, Vector3.one);
        _imgPhysicStar.transform.DORotate(new Vector3(0, 0, -1080), time, RotateMode.FastBeyond360).SetEase(Ease.OutSine);
    }

    void showPhysicUI()
    {
    }

    /// <summary>
    /// On the newest unlocked stage, starting costs one physical point. If the point is spent, the
    /// stage is bought, the star flies, and only then does the page close and the game start; with
    /// no points left UIEnergyNotEnough opens. Otherwise the page closes and iUnlockStage starts at
    /// once, at no cost.
    /// </summary>
    private void onStartGameClick(string btnName)
    {
        //#游戏开始消耗一个行动力
        if(Global.gPlayerData.iPassStage == Global.gPlayerData.iUnlockStage)
        {
            // At guide step 8, pressing start advances the guide and logs the step.
            if (Global.gPlayerData.getIsGuideSetp(8))
            {
                GuideMgr.Inst.nextGuide(true, true);
                ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step8);
            }

            if (Global.gPlayerData.reducePhysical())
            {
                Global.gPlayerData.buyStage();
                ShowPhysicIconFlyAction(() =>
                {
                    PageMgr.ClosePage<UIMainMenu>();
                    GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
                });
               
            }
            else
            {
                PageMgr.ShowPage<UIEnergyNotEnough>();
            }
        }else
        {
            PageMgr.ClosePage<UIMainMenu>();
            GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
        }
    }

//侧边栏功能显亲按钮逻辑
    private void onBtnSettings(string btnName)
    {
        // The side page is hidden directly, without the close tween, before the next page opens;
        // onBtnLogin does the same.
        SidePageObject.SetActive(false);

        PageMgr.ShowPage<UISettings>();

    }

    private void onBtnLogin(string btnName)
    {
        SidePageObject.SetActive(false);

        PageMgr.ShowPage<UISignIn>();
    }

    private void onBtnLottery(string btnName)
    {
        Debug.Log("onBtnLottery");
        PageMgr.ShowPage<UISlotLayer>();
    }

    private void onBtnJudge(string btnName)
    {
        Debug.Log("onBtnJudge");
        PageMgr.ShowPage<UIJudgeLayer>();
    }


    private void onBtnShop(string btnName)
    {
        Debug.Log("onBtnShop");
        PageMgr.ShowPage<UIShop>();
    }

    private void onBtnSpeedUp(string btnName)
    {
        Debug.Log("onBtnSpeedUp");
        PageMgr.ShowPage<UISpeedup>();
    }

    void OnUFOClick(string btnName)
    {
        // Tapping grants the bonus time, hides the UFO at once without the exit tween and opens
        // UIUFOBonus.
        Global.gPlayerData.UFOBonusTime += GameDefine.GetUFOBonusTime;
        UFOParObject.SetActive(false);
        PageMgr.ShowPage<UIUFOBonus>();
    }

    void OpenSidePanel(string btnName)
    {
        // Kills any running open or close tween so the two never fight. The panel always starts
        // from x -470, so opening during a close snaps it back first, then slides it to -320 over
        // 0.3 s at y 58.
        if (OpenOrCloseSideTween != null)
        {
            OpenOrCloseSideTween.Kill();
        }

        SidePageObject.SetActive(true);
        OpenSideTwTrans.anchoredPosition = new Vector2(-470, 58);

        float FX = -470;
        OpenOrCloseSideTween = DOTween.To(() => FX, (x) => FX = x, -320, 0.3f);
        OpenOrCloseSideTween.OnUpdate(() =>
        {
            OpenSideTwTrans.anchoredPosition = new Vector2(FX, 58);
        });
    }

    void CloseSidePanel(string btnName)
    {
        // Mirrors opening: it snaps to -320, slides to -470, and hides SidePage only on
        // completion, so an open that kills this tween leaves the page active.
        if(OpenOrCloseSideTween != null)
        {
            OpenOrCloseSideTween.Kill();
        }

        OpenSideTwTrans.anchoredPosition = new Vector2(-320, 58);

        float FX = -320;
        OpenOrCloseSideTween = DOTween.To(() => FX, (x) => FX = x, -470, 0.3f);

        OpenOrCloseSideTween.OnUpdate(() =>
        {
            OpenSideTwTrans.anchoredPosition = new Vector2(FX, 58);
        });
        OpenOrCloseSideTween.OnComplete(() =>
        {
            SidePageObject.SetActive(false);
        });
    }

    void onBtnOneKeyBuy(string btnName)
    {
        Debug.Log("onBtnOneKeyBuy");
        
        // Works out the price for _curGunId again from the shop price and buff 1, so it matches
        // the value RefreshBuyGunBtn showed.
        MoneyData needMoney = PowerUpMgr.getShopPirce(_curGunId)* (1 - Global.gPlayerData.GetTotalBuffValue(1));
        // Having exactly the price is enough.
        if (Global.gPlayerData.nOwnMoney  >= needMoney)
        {

            // Money is taken only inside the callback, after a gun has been placed, so a full grid
            // costs nothing.
            _mergeGunMgr.CreateItem(_curGunId, CreateGunType.OneKeyBuy, (item) =>
            {
                if (item != null)
                {
                    // Restores the icon's original scale; it serves as the update callback of the
                    // follow-up tween.
                    TweenCallback tweenCallback = () =>
                    {
                        item.GunIconGameObject.transform.localScale = item.originLocalScale;
                    };

                    var lastMoney = Global.gPlayerData.nOwnMoney;
                    // The change is passed to the money text as a negative MoneyData built from
                    // the price string.
                    var changeMoney = (MoneyData)( "-" + needMoney.Value);
                    Global.gPlayerData.nOwnMoney -= needMoney;

                    Global.gPlayerData.buyGunsNum[_curGunId - 1] += 1;//买的一定为这个，不会为合成的
                    RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveFish());
                    GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, changeMoney, true);

                    SoundMgr.Inst.PlaySound("buygun");

                    // At guide step 5 the purchase closes UIGuide if it is showing and advances
                    // the guide with gun objects from IsHaveSameGunIdItem plus every
                    // GunItemDrag.AllListGame entry. A null result becomes an empty list so
                    // AddRange can run.
                    if (Global.gPlayerData.getIsGuideSetp(5))
                    {
                        if (UIGuide.isOnShow)
                        {
                            PageMgr.ClosePage<UIGuide>();
                        }

                        List<GameObject> haveSameLevelItem = _mergeGunMgr.IsHaveSameGunIdItem() ?? new List<GameObject>();
                        haveSameLevelItem.AddRange(GunItemDrag.AllListGame);
                        GuideMgr.Inst.nextGuide(true, true ,haveSameLevelItem);
                        ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step5);
                    }

                    // Pops the new icon from scale 0 to 0.9 over 0.2 s; each update of the
                    // follow-up tween then sets it back to originLocalScale.
                    float scale = 0f;
                    Tween tween1 = DOTween.To(() => scale, (x) => scale = x, 0.9f, 0.2f);
                    tween1.SetEase(Ease.OutSine);
                    tween1.OnUpdate(()=> {
                        item.GunIconGameObject.transform.localScale = new Vector3(scale, scale, scale);
                        });
                    tween1.OnComplete(()=> {
                        Tween tween = DOTween.To(() => scale, (x) => scale = x, 0.9f, 0.2f);
                        tween.SetEase(Ease.InSine);
                        tween.OnUpdate(tweenCallback);
                    });

                    //解锁下一块免费购买
                    PowerUpMgr.CheckNeedShowBuyGunFreeLevelUp(item);
                    
                }else
                {
                    UIRoot.CreatePromptText("UIPrefab/titleText", "合成区域已满");
                }

            });
        }else
        {
            UIRoot.CreatePromptText("UIPrefab/titleText", "金币不足！");
        }

    }

    #endregion

    #endregion
}
