/*
 * Main menu page that registers its buttons and texts once in Awake and hooks UI event callbacks
 * that later redraw lists and counters. Refresh shows the house and officer images for the current
 * unlock state and rebuilds the wife and child scroll lists, sorted by when each entry was added.
 * It also sets the upgrade tip and energy display, and shows the judge, marry and birth buttons
 * only when their trigger data exists. Energy is polled once a second by a named timer that stops
 * when energy is full or the page hides. Several buttons open other pages, and start game may
 * first spend energy to buy a stage.
 */
using Config;
using DG.Tweening;
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//主菜单界面

public class UIMainMenu_bak : UIPage
{
    //private property
    private Button _startGameBtn;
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
    private Image _houseImg;
    private Image _officerImg;
    private Image _imgTxtFullEnergy;

    private GameObject mExpandDotObj;
    private GameObject mLoginDotObj;
    private GameObject mLotteryDotObj;
    /// <summary>
    /// Content nodes of the wife and child scroll views; their children are cleared and recreated
    /// on every list update.
    /// </summary>
    private GameObject _wifeScrollContent;
    private GameObject _childScrollContent;

    /// <summary>
    /// Widths of the two content nodes as laid out in the prefab, read once in Awake before any
    /// list update resizes them; each list never becomes narrower than this.
    /// </summary>
    private float _originWifeScrollWidth;
    private float _originChildScrollWidth;

    private Text _operateTips;
    private Text _txtEnergy;
    private Text _txtEnergyCd;
    private Text _expandText;
    private Text _diamondText;
    private Text _coinText;
    private Text moneyText;
    private Image fingerImg;
    private Tween curTween;

    /// <summary>
    /// RefreshLoginDot returns early while this is false.
    /// </summary>
    private bool isCanShowRedDot = false;

    //constructed function
    public UIMainMenu_bak() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMainMenu";
		topmode = UITopMode.AddTop;
	}

    //callback function
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // Components must be registered before events, because the event handlers write into the
        // fields set here.
        registerCompents();
        registerEvent();
    }

    private void registerCompents()
    {
        // When isInIponeX is true, the top-left node's anchored y is set to -50; other screens
        // keep the prefab position.
        if (isInIponeX())
        {
            RectTransform leftTopNode = RegistCompent<RectTransform>("leftTopNode");
            Vector2 anchoredPos = leftTopNode.anchoredPosition;
            anchoredPos.y = -50f;
            leftTopNode.anchoredPosition = anchoredPos;
        }
        _wifeScrollContent = transform.Find("wife_scrollView/Viewport/Content").gameObject;
        _childScrollContent = transform.Find("child_scrollView/Viewport/Content").gameObject;
        
        Vector2 rectSize = _wifeScrollContent.transform.GetComponent<RectTransform>().rect.size;
        _originWifeScrollWidth = rectSize.x;

        rectSize = _childScrollContent.transform.GetComponent<RectTransform>().rect.size;
        _originChildScrollWidth = rectSize.x;

        _startGameBtn = RegistBtnAndClick("bottomNode/btn_startGame", onStartGameClick);
        _btnLogin = RegistBtnAndClick("expandNode/btnBase/btn_login", onBtnLogin);
        _btnAchive = RegistBtnAndClick("expandNode/btnBase/btn_achive", onBtnAchive);
        _btnSettings = RegistBtnAndClick("expandNode/btnBase/btn_setting", onBtnSettings);
        _btnExpand = RegistBtnAndClick("expandNode/btnBase/buttonbase/btnExpand", onBtnExpand);
        _btnLottery = RegistBtnAndClick("bottomNode/btn_lottery", onBtnLottery);
        _btnJudge = RegistBtnAndClick("bottomNode/btn_judge", onBtnJudge);
        _btnMarry = RegistBtnAndClick("bottomNode/btn_marry", onBtnMarry);
        _btnHouse = RegistBtnAndClick("bottomNode/btn_house", onBtnHouse);
        _btnBirth = RegistBtnAndClick("bottomNode/btn_birth", onBtnBirth);
        _btnPromotion = RegistBtnAndClick("bottomNode/btn_promotion", onBtnPromotion);
        RegistBtnAndClick("houseImg", onClickHouseImg);
        RegistBtnAndClick("bottomNode/img_bottom_bg/img_officer", onClickOfficerImg);
        _houseImg = RegistCompent<Image>("houseImg");
        _officerImg = RegistCompent<Image>("bottomNode/img_bottom_bg/img_officer");
        _imgTxtFullEnergy = RegistCompent<Image>("leftTopNode/energyNode/img_txt_energyFull");
        // The red dots are looked up as RectTransforms only to reach their GameObjects for
        // SetActive.
        mExpandDotObj = RegistCompent<RectTransform>("expandNode/btnBase/buttonbase/dot").gameObject;
        mLoginDotObj = RegistCompent<RectTransform>("expandNode/btnBase/btn_login/dot").gameObject;
        mLotteryDotObj = RegistCompent<RectTransform>("bottomNode/btn_lottery/dot").gameObject;

        _txtEnergy = RegistCompent<Text>("leftTopNode/energyNode/txtEnergy");
        _txtEnergyCd = RegistCompent<Text>("leftTopNode/energyNode/txtEnergtyCd");
        _operateTips = RegistCompent<Text>("bottomNode/img_bottom_bg/txt_operateTips");

        _expandText = RegistCompent<Text>("expandNode/btnBase/buttonbase/dot/Text");
        _diamondText = RegistCompent<Text>("leftTopNode/img_diamond_res_bg/Text_diamond_num");
        _coinText = RegistCompent<Text>("leftTopNode/img_coin_res_bg/Text_coin_num");
        fingerImg = RegistCompent<Image>("bottomNode/ShowLabel/guideImg");
    }

    private void registerEvent()
    {
        // These three callbacks are assigned with =, replacing any previous handler, while the
        // callbacks below are added with += alongside any other subscribers.
        GameEvents.uiEvent.updateChildList = updateChildList;
        GameEvents.uiEvent.updateMarryWifeList = updateMarryWifeList;
        GameEvents.uiEvent.updateMainMenuBtnStates = updateUnlockBtnStates;
        // Shows the raw physical value, whereas the diamond and coin handlers show whatever string
        // the sender formatted.
        GameEvents.uiEvent.RefreshPhysicalText += () => { _txtEnergy.text = "" + Global.gPlayerData.physical; };
        GameEvents.uiEvent.RefreshDiamondText += (str) =>
        {
            _diamondText.text = str;
        };

        GameEvents.uiEvent.RefreshOwnCoinText += (str) =>
        {
            _coinText.text = str;
        };
        GameEvents.uiEvent.RefreshLvExp += RefreshLvExpSlider;
    }

    public override void Refresh()
    {
        base.Refresh();
        // Each step reads the current player data, so calling Refresh after a change redraws the
        // whole menu; updateEnergyValue may also start the energy timer.
        updateHouseImage();
        updateOfficerImage();
        updateMarryWifeList();
        updateChildList();
        updateOperateTips();
        updateEnergyValue();
        updateUnlockBtnStates();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        // Stops the repeating energy timer while the page is hidden; the next Refresh starts it
        // again if energy is below the maximum.
        TimerMgr.Instance.Destroy("MainMenuRecoverEnergy");
        base.Hide();
    }

    private void updateUnlockBtnStates()
    {
        updateHouseBtn();
        updateJudgeBtn();
        updateMarryBtn();
        updateBirthBtn();
    }

    private void updateHouseBtn()
    {
    }
    private void updateJudgeBtn()
    {
        // Each of these buttons is visible only while its lookup returns data, and a null result
        // hides it.
        bool active = JudgeUtils.isVisibleJudge() != null;
        _btnJudge.gameObject.SetActive(active);
    }
    private void updateMarryBtn()
    {
        bool active = MarryUtils.getTriggerMarryItem() != null;
        _btnMarry.gameObject.SetActive(active);
    }
    private void updateBirthBtn()
    {
        bool active = BirthUtils.getTriggerBirthItem() != null;
        _btnBirth.gameObject.SetActive(active);
    }
    private void updateHouseImage()
    {
        Config.houseCell data = UnlockUtils.getHouse();
        if (data != null)
        {
            // For an integer resource, D2 zero-pads it, so 7 gives UIAtlas/buildings/07. If
            // getHouse returns null, the previous sprite stays.
            string icon = string.Format("{0:S}{1:D2}", "UIAtlas/buildings/", data.resource);
            _houseImg.sprite = ResourceMgr.LoadSprite(icon);
            _houseImg.SetNativeSize();
        }

    }

    private void updateOfficerImage()
    {
        Config.positionCell data = UnlockUtils.getCurPositionData();
        if (data != null)
        {
            // Same naming as the house icon but under UIAtlas/man/; a null position leaves the
            // current sprite.
            string icon = string.Format("{0:S}{1:D2}", "UIAtlas/man/", data.resource);
            _officerImg.sprite = ResourceMgr.LoadSprite(icon);
            _officerImg.SetNativeSize();
        }
    }

    /// <summary>
    /// Rebuilds the wife list from scratch. Every owned copy becomes one entry, entries are sorted
    /// by add time and one preview is created per entry. The content is widened to fit, and only
    /// then are the previews parented into it.
    /// </summary>
    private void updateMarryWifeList()
    {
        Transform tf = _wifeScrollContent.transform;
        // The height is read before clearing and reused below, so only the width changes.
        Vector2 rectSize = tf.GetComponent<RectTransform>().rect.size;
        CSUtils.ClearAllChild(tf);
        List<WifeChildInfo> dataList = Global.gPlayerData.wife;

        List<orderWifeChild> orderList = new List<orderWifeChild>() { };
        foreach (WifeChildInfo data in dataList)
        {
            int id = data.id;
            int count = data.count;
            List<long> addTimes = data.addTimes;
            // Each WifeChildInfo holds count copies of one id, with one add time per copy, so
            // addTimes needs at least count entries or the index throws. For example, id 3 with
            // count 2 yields two entries.
            for (int i = 0; i < count; i++)
            {
                orderWifeChild waiteOrder = new orderWifeChild();
                waiteOrder.id = id;
                waiteOrder.time = addTimes[i];
                orderList.Add(waiteOrder);
            }
        }

        // Sorts ascending by time, so the earliest added comes first; List.Sort is not stable, so
        // entries with equal times may swap.
        orderList.Sort((left, right) =>
        {
            if (left.time > right.time)
            {
                return 1;
            }
            else if (left.time < right.time)
            {
                return -1;
            }
            return 0;
        });

        float contentWidth = 0;
        List<WifePreview> tmpList = new List<WifePreview>() { };
        foreach (orderWifeChild data in orderList)
        {
            Config.wifeCell config_cell = MarryUtils.getWifeData(data.id);
            WifePreview item = ResourceMgr.CreateWifePreview();
            item.Init(config_cell);

            Vector2 itemSize = item.transform.GetComponent<RectTransform>().rect.size;
            contentWidth += itemSize.x;
            tmpList.Add(item);
        }

        // The content never shrinks below its prefab width: with a width of 600 and three previews
        // 250 wide it becomes 750, while with one preview it stays 600.
        float width = Math.Max(_originWifeScrollWidth, contentWidth);
        tf.GetComponent<RectTransform>().sizeDelta = new Vector2(width, rectSize.y);

        // SetParent keeps world position by default, which changes local scale, so the scale is
        // saved and restored and the local position is zeroed after parenting.
        foreach (WifePreview item in tmpList)
        {
            Component com = item;
            Vector3 _scale = com.transform.localScale;
            com.transform.SetParent(tf);
            com.transform.localPosition = Vector3.zero;
            com.transform.localScale = _scale;
        }
    }

    /// <summary>
    /// Same steps as updateMarryWifeList but using the children list, child config and ChildPreview
    /// items; it is public and is also assigned to the updateChildList event.
    /// </summary>
    public void updateChildList()
    {
        Transform tf = _childScrollContent.transform;
        Vector2 rectSize = tf.GetComponent<RectTransform>().rect.size;
        CSUtils.ClearAllChild(tf);
        List<WifeChildInfo> dataList = Global.gPlayerData.children;

        List<orderWifeChild> orderList = new List<orderWifeChild>() { };
        foreach (WifeChildInfo data in dataList)
        {
            int id = data.id;
            int count = data.count;
            List<long> addTimes = data.addTimes;
            for (int i = 0; i < count; i++)
            {
                orderWifeChild waiteOrder = new orderWifeChild();
                waiteOrder.id = id;
                waiteOrder.time = addTimes[i];
                orderList.Add(waiteOrder);
            }
        }

        orderList.Sort((left, right) =>
        {
            if (left.time > right.time)
            {
                return 1;
            }
            else if (left.time < right.time)
            {
                return -1;
            }
            return 0;
        });

        float contentWidth = 0;
        List<ChildPreview> tmpList = new List<ChildPreview>() { };
        foreach (orderWifeChild data in orderList)
        {
            Config.childCell config_cell = BirthUtils.getChildData(data.id);
            ChildPreview item = ResourceMgr.CreateChildPreview();
            item.Init(config_cell);

            Vector2 itemSize = item.transform.GetComponent<RectTransform>().rect.size;
            contentWidth += itemSize.x;
            tmpList.Add(item);
        }

        float width = Math.Max(_originChildScrollWidth, contentWidth);
        tf.GetComponent<RectTransform>().sizeDelta = new Vector2(width, rectSize.y);

        foreach (ChildPreview item in tmpList)
        {
            Component com = item;
            Vector3 _scale = com.transform.localScale;
            com.transform.SetParent(tf);
            com.transform.localPosition = Vector3.zero;
            com.transform.localScale = _scale;
        }
    }

    /// <summary>
    /// One sortable entry per owned copy, holding the config id and the time that copy was added.
    /// </summary>
    class orderWifeChild
    {
        public int id;
        public long time;
    }

    private void updateOperateTips()
    {
        // The value from getNextJob is zero-padded to two digits inside the tip text, so 3 shows
        // as 03.
        string tipsLab = string.Format("{0:S}{1:D2}{2:S}", "还差", UnlockUtils.getNextJob(), "关可以升级");
        _operateTips.text = tipsLab;
    }

    private void updateEnergyValue()
    {
        // Updates the display at once; then, while energy is below GameDefine.MaxEnergyValue,
        // repeats the update every second under the timer name MainMenuRecoverEnergy.
        updateEnergyCdTime();
        if (Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            TimerMgr.Instance.AddTimerRepeat("MainMenuRecoverEnergy", 1f, updateEnergyCdTime);
        }
    }

    private void updateEnergyCdTime()
    {
        bool isFull = Global.gPlayerData.physical >= GameDefine.MaxEnergyValue;
        // physicalUpdate returns the value that ChageSecondsToMinutes formats as seconds for the
        // countdown text.
        int restTime = Global.gPlayerData.physicalUpdate();
        _imgTxtFullEnergy.gameObject.SetActive(isFull);
        _txtEnergyCd.gameObject.SetActive(!isFull);
        _txtEnergyCd.text = CSUtils.ChageSecondsToMinutes(restTime);
        _txtEnergy.text = "" + Global.gPlayerData.physical;
        // The timer removes itself once energy is full, so a full bar shows the full image and no
        // countdown.
        if (isFull)
        {
            TimerMgr.Instance.Destroy("MainMenuRecoverEnergy");
        }
    }

    //视频解锁：
    private void PlayVideoComplete()
    {
    }

    private void UpdateTime()
    {
    }

    private void RefreshPowerUpRedDot()
    {
    }

    private void RefreshExpandDot()
    {
        // The dot and its count are shown only when the count is above zero.
        int redDotCount = this.getIsShowRedDot();
        this.mExpandDotObj.SetActive(redDotCount > 0);
        this._expandText.text = redDotCount.ToString();
    }


    private void RefreshLoginDot()
    {
        if (!isCanShowRedDot)
        {
            return;
        }
        // The login dot is shown when UISignIn.IsSameDay returns false.
        mLoginDotObj.SetActive(!UISignIn.IsSameDay());
    }

    private void RefreshLvExpSlider()
    {
    }

    private void HideAllRedDot()
    {
    }

    private void InitAllRedDot()
    {
    }


    private int getIsShowRedDot()
    {
        return 0;
    }

    //开始游戏按钮点击：
    private void onStartGameClick(string btnName)
    {
        Debug.Log("iPassStage: " + Global.gPlayerData.iPassStage + "  iUnlockStage: " + Global.gPlayerData.iUnlockStage);

        // When the unlocked stage equals the passed stage, a new stage must be bought:
        // reducePhysical has to succeed before buyStage, otherwise the energy-not-enough page
        // opens. When the two differ, the unlocked stage starts without spending energy.
        if (Global.gPlayerData.iPassStage == Global.gPlayerData.iUnlockStage) { 
            //购买关卡需要消耗体力
            if (Global.gPlayerData.reducePhysical())
            {
                Global.gPlayerData.buyStage();
                PageMgr.ClosePage<UIMainMenu>();
                GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
            }
            else
            {
                PageMgr.ShowPage<UIEnergyNotEnough>();
            }
        }
        else
        {
            PageMgr.ClosePage<UIMainMenu>();
            GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
        }
    }

    //设置按钮点击：
    private void onBtnSettings(string btnName)
    {
        PageMgr.ShowPage<UISettings>();
    }

    //拓展按钮点击：
    private void onBtnExpand(string btnName)
    {
        Debug.Log("onBtnExpand");
    }

    //登录按钮点击：
    private void onBtnLogin(string btnName)
    {
        PageMgr.ShowPage<UISignIn>();
    }

    //成就按钮点击：
    private void onBtnAchive(string btnName)
    {
        Debug.Log("onBtnAchive");
    }

    //抽奖按钮点击：
    private void onBtnLottery(string btnName)
    {
        Debug.Log("onBtnLottery");

        PageMgr.ShowPage<UISlotLayer>();
    }

    //审判按钮点击：
    private void onBtnJudge(string btnName)
    {
        Debug.Log("onBtnJudge");
        PageMgr.ShowPage<UIJudgeLayer>();
    }

    //结婚按钮点击：
    private void onBtnMarry(string btnName)
    {
        Debug.Log("onBtnMarry");
        PageMgr.ShowPage<UIMarryLayer>();
    }

    //购房按钮点击：
    private void onBtnHouse(string btnName)
    {
        Debug.Log("onBtnHouse");
    }

    //怀孕按钮点击：
    private void onBtnBirth(string btnName)
    {
        Debug.Log("onBtnBirth");
        PageMgr.ShowPage<UIBirthLayer>();
    }

    //升职按钮点击：
    private void onBtnPromotion(string btnName)
    {
        Debug.Log("onBtnPromotion");
    }

    //房子图片点击：
    private void onClickHouseImg(string btnName)
    {
        Debug.Log("onClickHouseImg");
        PageMgr.ShowPage<UIHouse>();
    }

    //人物图片点击：
    private void onClickOfficerImg(string btnName)
    {
        Debug.Log("onClickOfficerImg");
        PageMgr.ShowPage<UIOfficer>();
    }

    //小手指引
    void guide(GameObject item1, GameObject item2)
    {
        fingerImg.gameObject.SetActive(true);
        fingerImg.rectTransform.localEulerAngles = Vector3.zero;
        // The finger is placed at item2 and then at item1 only to convert their world positions
        // into its anchored space, and both points are shifted 50 units down.
        fingerImg.transform.position = item2.transform.position;
        Vector2 targetPos = fingerImg.rectTransform.anchoredPosition;
        targetPos.y -= 50;
        fingerImg.transform.position = item1.transform.position;
        Vector2 startPos = fingerImg.rectTransform.anchoredPosition;
        startPos.y -= 50;
        // Loops forever at a linear pace, taking 1 second from item1's point to item2's. The tween
        // moves the captured startPos, and OnUpdate copies it into the finger's anchoredPosition.
        Tweener twe = DOTween.To(() => startPos, x => startPos = x, targetPos, 1).SetEase(Ease.Linear).SetLoops(-1);
        twe.OnUpdate(() =>
        {
            fingerImg.rectTransform.anchoredPosition = startPos;
        });
    }

    void EndGuide()
    {
        fingerImg.gameObject.SetActive(false);
    }
}
