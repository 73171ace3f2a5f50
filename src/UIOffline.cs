/*
 * Popup that pays out the offline coin reward held in m_curMoneyData, which Refresh reads from the
 * page data. Every exit path ends in onBtnClose, which itself adds one base reward, so closing
 * pays 1x. The video path pays 2x plus that 1x, for 3x in total, and the diamond path pays 3x plus
 * 1x, for 4x. Hide stamps the offline time so the next offline period is measured from here.
 */
using System;
using UnityEngine.UI;

public class UIOffline : UIPage
{
	private Button _btnClose;

	private Button _btnVideo;

	private Button _btnDiamond;

	private Text _NumText;

	private Text m_ConsumeDiamondText;

	private MoneyData m_curMoneyData;

	public UIOffline()
		: base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
	{
		base.uiPath = "UIPrefab/UIOffline";
	}

	public override void Awake(UnityEngine.GameObject go)
	{
		base.Awake(go);
		registerCompents();
		InitUI();
	}

	private void registerCompents()
	{
		_btnClose = base.RegistBtnAndClick("Image/closebutton", onBtnClose);
		_btnVideo = base.RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
		_btnDiamond = base.RegistBtnAndClick("Image/buttons/diamondbutton", onBtnDiamond);
		_NumText = RegistCompent<Text>("Image/num");
		m_ConsumeDiamondText = RegistCompent<Text>("Image/buttons/diamondbutton/Text");
	}

	/// <summary>
	/// Shows the diamond cost on the diamond button; the cost is also passed to JudgeDiamondIsFull.
	/// </summary>
	private void InitUI()
	{
		int offLineConsumeDiamond = Config.globalConfig.getInstace().GetOffLineConsumeDiamond;
		Global.gPlayerData.JudgeDiamondIsFull(offLineConsumeDiamond);
		m_ConsumeDiamondText.text = offLineConsumeDiamond.ToString();
	}

	/// <summary>
	/// Diamonds are consumed before the bonus is granted. The early onBtnClose call adds the base
	/// reward and closes the page.
	/// </summary>
	private void onBtnDiamond(string btnName)
	{
		int offLineConsumeDiamond = Config.globalConfig.getInstace().GetOffLineConsumeDiamond;
		if (Global.gPlayerData.iOwnDiamond >= offLineConsumeDiamond)
		{
			Global.gPlayerData.ConsumeDiamond(offLineConsumeDiamond);
			MoneyData lastMoney = Global.gPlayerData.nOwnMoney;
			Global.gPlayerData.nOwnMoney += m_curMoneyData * 3f;
			GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, m_curMoneyData * 3f, true);
			SoundMgr.Inst.PlaySound("ui_get_reward");
			onBtnClose(null);
		}
		else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
		{
			UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
		}
		else
		{
			PageMgr.ShowPage<UIDiamondShop>();
		}
	}

	private void onBtnVideo(string btnName)
	{
		ThirdPartEventTool.UnitWatchAd("offline_video");
		ThirdPartMgr.ShowRewardedAd(PlayComplete);
	}

	/// <summary>
	/// Only a successful ad grants the 2x bonus; a failed ad leaves the page open.
	/// </summary>
	private void PlayComplete(bool isSuc)
	{
		if (isSuc)
		{
			UpdateReward();
			ThirdPartEventTool.UnitWatchAdEnd("offline_video");
		}
		else
		{
			UnityEngine.Debug.Log("免费金币广告播放失败");
		}
	}

	private void UpdateReward()
	{
		MoneyData lastMoney = Global.gPlayerData.nOwnMoney;
		Global.gPlayerData.nOwnMoney += m_curMoneyData * 2f;
		SoundMgr.Inst.PlaySound("ui_get_reward");
		GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, m_curMoneyData * 2f, true);
		onBtnClose(null);
	}

	private void onBtnClose(string btnName)
	{
		MoneyData lastMoney = Global.gPlayerData.nOwnMoney;
		Global.gPlayerData.nOwnMoney += m_curMoneyData;
		GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, m_curMoneyData, true);
		SoundMgr.Inst.PlaySound("ui_get_reward");
		PageMgr.ClosePage<UIOffline>();
	}

	/// <summary>
	/// m_curMoneyData stays null until Refresh receives page data, so the reward buttons depend on
	/// Refresh having run with data.
	/// </summary>
	public override void Refresh()
	{
		base.Refresh();
		if (m_data != null)
		{
			m_curMoneyData = (MoneyData)m_data;
			_NumText.text = "+" + m_curMoneyData.getShowLabel();
		}
	}

	public override void Active()
	{
		base.Active();
	}

	public override void Hide()
	{
		base.Hide();
		// Stored as DateTime.Now ticks (100-nanosecond units, local time).
		Global.gPlayerData.LastOffLineTime = DateTime.Now.Ticks;
	}
}
