/*
 * Keeps the top bar's money, earnings, diamond and energy texts in line with the player data.
 * Active subscribes to the refresh events and Hide removes those handlers, so the two must be
 * called in pairs. While energy is below the maximum, a repeating one-second timer calls
 * updateEnergyCdTime, which shows the countdown and destroys the timer once energy is full. Money
 * changes count up on screen with a punch scale, and gains spawn a UIMoneyEffect at the matching
 * icon.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMoneyGroup:MonoBehaviour
{
    public Button DebugAddGoldBtn;
    public Button DebugAddDiamondBtn;
    public Text _MoneyText;
    public Text _EarningsText;
    public Image _PhysicStarImg;
    public Text _PhysicText;
    public Text _PhysicCdText;
    public Button _GemBtn;
    public Text _GemText;
    /// <summary>
    /// Stays empty until UpdatePhysicalText first starts the energy timer.
    /// </summary>
    string timerId = "";
    public GameObject addCoinObj;
    private Tweener punchScale;
    /// <summary>
    /// Size of the punch applied to the money text.
    /// </summary>
    Vector3 moneyTextValue = new Vector3(0.2f,0.2f,0.2f);
    /// <summary>
    /// Reused for every effect request: it is cleared, then filled with the icon position and the
    /// money type.
    /// </summary>
    List<object> moneyEffectData = new List<object>();

    private void Start()
	{
        Refresh();
        // The diamond shop button is hidden on iPhone builds; onAddGemBtnClick also refuses the
        // shop there.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GemBtn.gameObject.SetActive(false);
        }

        UpdateIphoneXAdjust();
	}
    
    public void Active()
    {
        registerEvent();
    }
    
    public void Hide()
    {
        unRegisterEvent();
        // Once energy is full, updateEnergyCdTime has already destroyed the timer, so only a
        // running one needs removing here.
        if(Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            TimerMgr.Instance.Destroy(timerId);  
        }
    }

	private void registerEvent()
	{
        GameEvents.uiEvent.RefreshOwnMoneyText += UpdateMoneyText;
        GameEvents.uiEvent.RefreshEarningsText += UpdateEarninsRate;
        GameEvents.uiEvent.RefreshDiamondText += UpdateDiamondText;
        GameEvents.uiEvent.RefreshPhysicalText += UpdatePhysicalText;
	}

	private void unRegisterEvent()
	{
        GameEvents.uiEvent.RefreshOwnMoneyText -= UpdateMoneyText;
        GameEvents.uiEvent.RefreshEarningsText -= UpdateEarninsRate;
        GameEvents.uiEvent.RefreshDiamondText -= UpdateDiamondText;
        GameEvents.uiEvent.RefreshPhysicalText -= UpdatePhysicalText;
	}
	
    public void Refresh()
	{
        _MoneyText.text = Global.gPlayerData.nOwnMoney.getShowLabel();
        _GemText.text = Global.gPlayerData.iOwnDiamond.ToString();
        // Earnings come from the main menu's gun manager and are shown only while that page is
        // registered.
        if(PageMgr.allPages["UIMainMenu"] != null)
        {
            var mainMenuPage = (PageMgr.allPages["UIMainMenu"]) as UIMainMenu;
            UpdateEarninsRate(mainMenuPage.mergeGunMgr.getEarnings());
        }

        //Update physical value
        _PhysicText.text = Global.gPlayerData.setPhysicalNum() + "";
        UpdatePhysicalText();
        updateEnergyCdTime();
    }

    private void UpdateIphoneXAdjust()
    {
        bool is_iphone_x = CSUtils.IsIphoneXFamily();
        if (is_iphone_x)
        {
            // Moves the bar down by 64 units on iPhone XR and by 44 on other iPhone X family
            // devices.
            float adjustValue = CSUtils.IsIphoneXR() ? 64 : 44;
            Vector3 pos = transform.localPosition;
            transform.localPosition = new Vector3(pos.x, pos.y - adjustValue, pos.z);
        }
    }

	private void UpdateMoneyText(MoneyData oldMoneyData, MoneyData changeMoneyData, bool isPlayAnim)
	{
		float value = 0.0f;
		float endvalue = 1.0f;
		float time = 0.2f;
		MoneyData curMoneyData = 0;
		// Tweens a 0-to-1 factor over 0.2 seconds, and the displayed amount follows it.
		var moneyTextTween = DOTween.To(() => value, x => value = x, endvalue, time);
		moneyTextTween.OnUpdate(() =>
		{
			// For example, an old amount of 100 with a change of 50 shows 125 when the factor
			// reaches 0.5.
			curMoneyData = oldMoneyData + changeMoneyData * value;
			_MoneyText.text = curMoneyData.getShowLabel();
		});
		moneyTextTween.OnComplete(() =>
		{
			_MoneyText.text = Global.gPlayerData.nOwnMoney.getShowLabel();
		});
		// A punch still playing is killed and the scale reset first, so quick repeated changes
		// never stack scales.
		if (punchScale != null)
		{
			punchScale.Kill();
			_MoneyText.transform.localScale = Vector3.one;
		}
		punchScale = _MoneyText.transform.DOPunchScale(moneyTextValue, time, 10, 1).OnComplete(() =>
		   {
			   _MoneyText.transform.localScale = Vector3.one;
		   });

        // The coin effect plays only for gains with animation requested, and only if the gold icon
        // is found at this hierarchy path.
        if(!changeMoneyData.isnegative&&isPlayAnim)
        {
            var goldIcon = GameObject.Find("UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/moneybg/img_gold_icon");
            if (goldIcon != null)
            {
                moneyEffectData.Clear();
                moneyEffectData.Add((Vector2)goldIcon.transform.position);
                moneyEffectData.Add(MoneyType.Money);
                PageMgr.ShowPage<UIMoneyEffect>(moneyEffectData);
            }
        }
    }

    //Updates earnings rate text only
    private void UpdateEarninsRate(string earnings)
	{
		_EarningsText.text = earnings + "/s";
    }

	private void UpdateCoinText(string coinCount)
	{
        _PhysicText.text = coinCount;
	}

	private void UpdateDiamondText(string gemCount)
    {
        // The current text is parsed and compared, so only an increase spawns the diamond effect.
        if(Convert.ToInt64(_GemText.text) < Convert.ToInt64(gemCount))
        {
            var gemIcon = GameObject.Find("UIMainMenu_new(Clone)/UIMoneyGroup(Clone)/gembg/Image");
            if (gemIcon != null)
            {
                moneyEffectData.Clear();
                moneyEffectData.Add((Vector2)gemIcon.transform.position);
                moneyEffectData.Add(MoneyType.Diamond);
                PageMgr.ShowPage<UIMoneyEffect>(moneyEffectData);
            }
        }
        _GemText.text = gemCount;
    }

    //Updates phyisal text and starts refreshing timer
    private void UpdatePhysicalText()
	{
        _PhysicText.text = Global.gPlayerData.physical + "";

        //If energy value is still below max then enables recover and add a timer
        if(Global.gPlayerData.physical < GameDefine.MaxEnergyValue)
        {
            // The instance id makes the timer name unique to this money group.
            timerId = "MoneyGroupRecoverEnergy" + GetInstanceID();

            //Adds a one-second timer event to the timer manager
            TimerMgr.Instance.AddTimerRepeat(timerId, 1, updateEnergyCdTime);
        }
    }

    //Updates physical cd time
    private void updateEnergyCdTime()
    {
        // Fullness is judged before physicalUpdate runs, so the countdown is hidden and the timer
        // destroyed on the tick after energy is already full.
        bool energyIsFull = Global.gPlayerData.physical >= GameDefine.MaxEnergyValue;

        //Updates cd value here
        int cdOffset = Global.gPlayerData.physicalUpdate();

        //Updates cd text
        _PhysicCdText.gameObject.SetActive(!energyIsFull);
        _PhysicCdText.text = CSUtils.ChageSecondsToMinutes(cdOffset);

        //Updates energy value text
        _PhysicText.text = Global.gPlayerData.physical + "";

        if (energyIsFull)
        {
            //If full then destroies this timer
            TimerMgr.Instance.Destroy(timerId);
        }
    }

	public void onAddMoneyBtnClick()
	{
	}

	public void onAddGemBtnClick()
	{
        // On iPhone, or when the diamond shop is disabled, a prompt is shown instead of opening
        // the shop.
        if (Application.platform == RuntimePlatform.IPhonePlayer || (!GameDefine.EnableDiamondShop))
        {
            UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
        }
        else
        {
		    PageMgr.ShowPage<UIDiamondShop>
                ();
        }

    }

    public GameObject _addCoinObj
    {
        get
        {
            // Looks up the physicbg child the first time if no object was assigned in the
            // inspector.
            if (addCoinObj == null)
            {
                addCoinObj = transform.Find("physicbg").gameObject;
            }
            return this.addCoinObj;
        }
    }
    public void onBtnDebugAddGold(){
        Global.gPlayerData.ChangeMoney2(Global.gPlayerData.nOwnMoney);
	}

	public void onBtnDebugAddDiamond()
	{
		Global.gPlayerData.ChangeDiamond(10000);
	}

}
