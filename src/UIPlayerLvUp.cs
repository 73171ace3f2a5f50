/*
 * Level-up popup that shows the player's new level and up to three reward slots. registerCompents
 * collects the slots from children named RewardImg1, RewardImg2 and so on in order, and InitUI
 * then fills slots 0, 1 and 2 with merge-area gain, coins and diamonds. A slot is shown only when
 * its reward is nonzero. InitUI runs on Awake and again on every Refresh, so reopening the page
 * redraws the rewards for the current level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerLvUp : UIPage
{
	/// <summary>
	/// Holds the widgets of one reward slot. UpdateInfo sets the amount and localized description,
	/// then resizes the image to its sprite's native size.
	/// </summary>
	private class RewardImg
	{
		public GameObject obj;

		public Image img;

		public Text numTxt;

		public Text descTxt;

		public RewardImg(GameObject _obj, Image _img, Text _NumTxt, Text _DescTxt)
		{
			obj = _obj;
			img = _img;
			numTxt = _NumTxt;
			descTxt = _DescTxt;
		}

		public void UpdateInfo(string imgName, string num, string desc)
		{
			numTxt.text = num;
			Global.SetText(descTxt, desc);
			img.SetNativeSize();
		}

		public void SetActive(bool isShow)
		{
			obj.SetActive(isShow);
		}
	}

	private Button _btnClose;

	private Text _LvText;

	private Transform _RewardGroup;

	private List<RewardImg> rewardImgs = new List<RewardImg>();

	public UIPlayerLvUp()
		: base(UIType.Fixed, UIMode.DoTween, UICollider.None)
	{
		base.uiPath = "UIPrefab/UIPlayerLvUp";
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		registerCompents();
		InitUI();
	}

	/// <summary>
	/// The null check skips drawing when the components were never registered. Indexing up to
	/// rewardImgs[2] requires at least three reward children.
	/// </summary>
	public void InitUI()
	{
		if (_RewardGroup == null)
		{
			return;
		}
		_LvText.text = Global.gPlayerData.iPlayerLv.ToString();
		Config.UserLevelDataCell prevCell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv - 1);
		Config.UserLevelDataCell curCell = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv);
		// Merge-area gain is the difference in max_plane from the previous level: 8 now and 6
		// before shows "+2".
		int planeGain = curCell.max_plane - prevCell.max_plane;
		MoneyData moneydata = PowerUpMgr.getMoneydata(curCell.level_up_reward, curCell.level_up_reward_units);
		int reward_diamond = curCell.reward_diamond;
		if (planeGain != 0)
		{
			rewardImgs[0].SetActive(isShow: true);
			rewardImgs[0].UpdateInfo("mergegun_gunbase", "+" + planeGain, "Level_Up_Gun_Region");
		}
		else
		{
			rewardImgs[0].SetActive(isShow: false);
		}
		if (int.Parse(moneydata.Value) != 0)
		{
			rewardImgs[1].SetActive(isShow: true);
			rewardImgs[1].UpdateInfo("mergegun_coin", "+" + moneydata.getShowLabel(), "Level_Up_Coin");
		}
		else
		{
			rewardImgs[1].SetActive(isShow: false);
		}
		if (reward_diamond != 0)
		{
			rewardImgs[2].SetActive(isShow: true);
			rewardImgs[2].UpdateInfo("mergegun_diamond", "+" + reward_diamond, "Level_Up_Diamonds");
		}
		else
		{
			rewardImgs[2].SetActive(isShow: false);
		}
	}

	private void registerCompents()
	{
		_btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
		_LvText = RegistCompent<Text>("Image/LvImg/LvText");
		_RewardGroup = RegistCompent<Transform>("Image/RewardGroup");
		// Slot order follows the numeric suffix, not the order in the hierarchy, and a missing
		// name is simply skipped.
		for (int i = 1; i <= _RewardGroup.childCount; i++)
		{
			Transform rewardTr = RegistCompent<Transform>("Image/RewardGroup/RewardImg" + i);
			if (rewardTr != null)
			{
				Image img = RegistCompent<Image>("Image/RewardGroup/RewardImg" + i + "/Image");
				Text numTxt = RegistCompent<Text>("Image/RewardGroup/RewardImg" + i + "/Num");
				Text descTxt = RegistCompent<Text>("Image/RewardGroup/RewardImg" + i + "/Desc");
				RewardImg item = new RewardImg(rewardTr.gameObject, img, numTxt, descTxt);
				rewardImgs.Add(item);
			}
		}
		// Clicking the background also closes the popup.
		base.RegistBtnAndClick("shaderbase", onBtnClose);
	}

	private void onBtnClose(string btnName)
	{
		PageMgr.ClosePage<UIPlayerLvUp>();
	}

	public override void Refresh()
	{
		base.Refresh();
		InitUI();
	}

	public override void Active()
	{
		base.Active();
		SoundMgr.Inst.PlaySound("level_up");
	}

	public override void Hide()
	{
		base.Hide();
	}
}
