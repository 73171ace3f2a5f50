/*
 * Renders one row of a gun shop list and handles buying from it. updateItem maps a list index to a
 * gun id and picks one of four looks from PowerUpMgr.isShopUnLock: buy with coins, buy with
 * diamonds, an unlocked marker, or a blacked-out locked entry. It may also swap the buy button for
 * a video button when a free gun is on offer. _gunId, _btnState and curNeedBuyMoneyData are
 * written by updateItem and read by the click handlers, so Init and then updateItem must run
 * before any click.
 */
using UFrame.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopItem : ItemCell
{
	private GameObject _unlockShopBtn;

	private Button _shopbtn;

	private Button _VideoBtn;

	private Image _gunsIcon;

	private Image _priceIcon;

	private GameObject _discountBg;

	private GameObject _discountTxt;

	private Text _Nametext;

	private Text _Leveltext;

	private Text _disountText;

	private Text _priceText;

	private Text _gunsNameText;

	private int _gunId;

	private int _btnState;

	private MoneyData curNeedBuyMoneyData;

	/// <summary>
	/// Looks up every child by a fixed path under the cell, so a renamed child in the prefab fails
	/// here rather than at click time.
	/// </summary>
	public override void Init(GameObject go)
	{
		base.Init(go);
		_shopbtn = transform.Find("shopBtn").GetComponent<Button>();
		_shopbtn.onClick.AddListener(delegate
		{
			onBuyClick(_shopbtn.gameObject);
		});
		_VideoBtn = transform.Find("VideoBtn").GetComponent<Button>();
		_VideoBtn.onClick.AddListener(delegate
		{
			onVideoClick();
		});
		_gunsIcon = transform.Find("iconMask/Icon").GetComponent<Image>();
		_Nametext = transform.Find("nametext").GetComponent<Text>();
		_Leveltext = transform.Find("Leveltext").GetComponent<Text>();
		_disountText = transform.Find("discountText").GetComponent<Text>();
		_priceText = transform.Find("shopBtn/priceText").GetComponent<Text>();
		_discountBg = transform.Find("discountbg").gameObject;
		_discountTxt = transform.Find("discountText2").gameObject;
		_gunsNameText = transform.Find("gunsNameText").GetComponent<Text>();
		_priceIcon = transform.Find("shopBtn/btnicon").GetComponent<Image>();
		_unlockShopBtn = transform.Find("unLocked").gameObject;
	}

	/// <summary>
	/// Runs a rewarded ad for the free-gun offer; the reward is granted only in PlayComplete.
	/// </summary>
	private void onVideoClick()
	{
		SoundMgr.Inst.PlaySound("button");
		ThirdPartEventTool.UnitWatchAd("freerole_video");
		ThirdPartMgr.ShowRewardedAd(PlayComplete);
	}

	/// <summary>
	/// On success, extends the free-gun timer by the configured amount and redraws this cell for
	/// the offered gun. The offered gun is bonusfish_level of the highest locked gun, and
	/// subtracting 1 turns that id back into a list index (level 5 gives index 4 and gun id 5).
	/// Once fFreeGetGunTime is nonzero, updateItem hides the video button.
	/// </summary>
	private void PlayComplete(bool isSuc)
	{
		if (isSuc)
		{
			ThirdPartEventTool.UnitWatchAdEnd("freerole_video");
			Global.gPlayerData.fFreeGetGunTime += Config.globalConfig.getInstace().FreeGetGunTime;
			Config.gunCell cell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
			GameEvents.uiEvent.RefreshFreeGetGun(cell.bonusfish_level);
			updateItem(cell.bonusfish_level - 1);
		}
		else
		{
			Debug.Log("免费获取枪广告播放失败");
		}
	}

	/// <summary>
	/// List indices are zero-based and gun ids one-based, so index 0 shows gun 1 as "Lv.1".
	/// </summary>
	public override void updateItem(int index)
	{
		base.updateItem(index);
		showOrHideDisount(isShow: false);
		_gunId = index + 1;
		int unlockState = PowerUpMgr.isShopUnLock(_gunId);
		Config.gunCell cell = Config.gunConfig.getInstace().getCell(_gunId);
		_Nametext.text = cell.name;
		_Leveltext.text = "Lv." + _gunId;
		_btnState = unlockState;
		// The icon is named by the zero-padded number of the first id with this cell's value, so
		// "7" loads "UIAtlas/man/07".
		string firstIdWithValue = CSUtils.getFirstIdWithValue(Config.gunConfig.getInstace().AllData, cell);
		string iconPath = $"UIAtlas/man/{int.Parse(firstIdWithValue):D2}";
		_gunsIcon.sprite = Game.ResourceMgr.LoadSprite(iconPath);
		if (unlockState == 0)
		{
			_gunsIcon.color = Color.white;
			Global.SetText(_gunsNameText, cell.name);
			// Coin price is the shop price scaled by the type-1 buff: a price of 1000 with a 0.2
			// buff gives 800. It is cached so refreshBuyClick can compare it against the balance
			// without recomputing.
			curNeedBuyMoneyData = PowerUpMgr.getShopPirce(_gunId) * (1f - Global.gPlayerData.GetTotalBuffValue(1));
			_priceText.text = curNeedBuyMoneyData.getShowLabel();
			_shopbtn.interactable = ((!(Global.gPlayerData.nOwnMoney >= curNeedBuyMoneyData)) ? false : true);
			_priceIcon.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_coin");
			_shopbtn.gameObject.SetActive(value: true);
			_priceText.gameObject.SetActive(value: true);
			_unlockShopBtn.SetActive(value: false);
		}
		else if (unlockState == 1)
		{
			_gunsIcon.color = Color.white;
			Global.SetText(_gunsNameText, cell.name);
			_priceIcon.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_diamond");
			_priceText.text = cell.diamondprice.ToString();
			_shopbtn.gameObject.SetActive(value: true);
			_priceText.gameObject.SetActive(value: true);
			_unlockShopBtn.SetActive(value: false);
		}
		else if (unlockState == 2)
		{
			_gunsIcon.color = Color.white;
			Global.SetText(_gunsNameText, cell.name);
			_shopbtn.gameObject.SetActive(value: false);
			_priceText.gameObject.SetActive(value: false);
			_unlockShopBtn.SetActive(value: true);
		}
		else
		{
			_shopbtn.gameObject.SetActive(value: false);
			_priceText.gameObject.SetActive(value: false);
			_unlockShopBtn.SetActive(value: true);
			_gunsIcon.color = Color.black;
			_gunsNameText.text = "??????";
		}
		// Only coin-priced cells follow balance changes, because only their button's interactable
		// flag depends on the coin balance.
		if (unlockState == 0)
		{
			GameEvents.uiEvent.RefreshOwnMoneyText += refreshBuyClick;
		}
		else
		{
			GameEvents.uiEvent.RefreshOwnMoneyText -= refreshBuyClick;
		}
		// The video button shows only when no free-gun time is left, the highest locked gun has an
		// offer (bonusfish_level is not -1), and this cell is the offered gun. In that case it
		// replaces the buy button.
		if (Global.gPlayerData.fFreeGetGunTime == 0f)
		{
			Config.gunCell maxLockedCell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
			if (maxLockedCell.bonusfish_level != -1)
			{
				if (_gunId == maxLockedCell.bonusfish_level)
				{
					_shopbtn.gameObject.SetActive(value: false);
					_VideoBtn.gameObject.SetActive(value: true);
					_unlockShopBtn.SetActive(value: false);
				}
				else
				{
					_VideoBtn.gameObject.SetActive(value: false);
				}
			}
			else
			{
				_VideoBtn.gameObject.SetActive(value: false);
			}
		}
		else
		{
			_VideoBtn.gameObject.SetActive(value: false);
		}
	}

	private void onBuyClick(GameObject btnGo)
	{
		DoBuy();
		UGUIUtil.BtnScaleAnim(btnGo, 1.1f, 0.95f);
	}

	/// <summary>
	/// Takes the price at click time, not the cached one. Currency is deducted only inside the
	/// CreateGun callback, and only when a gun item is actually created; a null item leaves the
	/// balance untouched and shows a prompt.
	/// </summary>
	private void DoBuy()
	{
		if (_btnState == 0)
		{
			MoneyData needMoney = PowerUpMgr.getShopPirce(_gunId) * (1f - Global.gPlayerData.GetTotalBuffValue(1));
			if (Global.gPlayerData.nOwnMoney >= needMoney)
			{
				GameEvents.uiEvent.CreateGun(_gunId, CreateGunType.ShopBuy, delegate (GunItem item)
				{
					if (item != null)
					{
						MoneyData lastMoney = Global.gPlayerData.nOwnMoney;
						// The change amount is built as a negative string for the money-text
						// animation. The display price is then recomputed because buyGunsNum has
						// just changed.
						MoneyData changeMoney = "-" + needMoney.Value;
						Global.gPlayerData.nOwnMoney -= needMoney;
						Global.gPlayerData.buyGunsNum[_gunId - 1]++;
						curNeedBuyMoneyData = PowerUpMgr.getShopPirce(_gunId) * (1f - Global.gPlayerData.GetTotalBuffValue(1));
						_priceText.text = curNeedBuyMoneyData.getShowLabel();
						GameEvents.uiEvent.RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveFish());
						GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, changeMoney, true);
						PowerUpMgr.CheckNeedShowBuyGunFreeLevelUp(item);
						SoundMgr.Inst.PlaySound("button");
						SoundMgr.Inst.PlaySound("buygun");
						UIRoot.CreatePromptText("UIPrefab/titleText", "购买角色成功");
					}
					else
					{
						SoundMgr.Inst.PlaySound("button");
						UIRoot.CreatePromptText("UIPrefab/titleText", "合成区域已满");
					}
				});
			}
		}
		else
		{
			// Cells in states 2 and above have no purchase action.
			if (_btnState != 1)
			{
				return;
			}
			int price = Config.gunConfig.getInstace().getCell(_gunId).diamondprice;
			if (Global.gPlayerData.iOwnDiamond >= price)
			{
				GameEvents.uiEvent.CreateGun(_gunId, CreateGunType.ShopBuy, delegate (GunItem item)
				{
					if (item != null)
					{
						Global.gPlayerData.iOwnDiamond -= price;
						GameEvents.uiEvent.RefreshDiamondText(Global.gPlayerData.iOwnDiamond.ToString());
						UIRoot.CreatePromptText("UIPrefab/titleText", "购买角色成功");
					}
					else
					{
						UIRoot.CreatePromptText("UIPrefab/titleText", "合成区域已满");
					}
				});
			}
			else if (UnityEngine.Application.platform == RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
			{
				UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
			}
			else
			{
				PageMgr.ShowPage<UIDiamondShop>();
			}
		}
	}

	private void showOrHideDisount(bool isShow)
	{
		_discountTxt.SetActive(isShow);
		_disountText.gameObject.SetActive(isShow);
		_discountBg.SetActive(isShow);
	}

	/// <summary>
	/// Event handler for coin-balance changes, matching the RefreshOwnMoneyText signature; only the
	/// new balance is used.
	/// </summary>
	private void refreshBuyClick(MoneyData oldMoneyData, MoneyData changeMoneyData, bool isPlayAnim)
	{
		if (Global.gPlayerData.nOwnMoney >= curNeedBuyMoneyData)
		{
			_shopbtn.interactable = true;
		}
		else
		{
			_shopbtn.interactable = false;
		}
	}
}
