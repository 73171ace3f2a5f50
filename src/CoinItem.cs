/*
 * Shows one token-coin upgrade row in a scrolling list and lets the player buy it with coins. Init
 * caches the row's child widgets and wires the buy button. updateItem binds the row to the
 * manager's token-coin entry at the given index and shows the Activated, Current or Lock look.
 * OnBuyBtn spends coins, marks the entry Activated and raises refresh events so the shop list and
 * other buttons redraw from the updated data.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CoinItem : ItemCell
{
    Image m_IconImage;
    Text m_NameText;
    Text m_DescText;
    Text m_IconText;
    Image m_GetCoinImg;
    Button m_BuyBtn;
    Text m_BuyCostText;
    GameObject m_BuyObj;
    GameObject m_ActivatedObj;
    GameObject m_LockObj;

    bool isGet = false;
    int index;
    TokenCoinData data;
    /// <summary>
    /// Child paths are fixed to the prefab layout; updateItem and OnBuyBtn rely on the widgets
    /// cached here.
    /// </summary>
    public override void Init(GameObject go)
    {
        base.Init(go);
        m_IconImage = transform.Find("gun1/gunicon").GetComponent<Image>();
        m_NameText = transform.Find("collectNameText").GetComponent<Text>();
        m_DescText = transform.Find("collectdescText").GetComponent<Text>();
        m_IconText = transform.Find("gun1/gunicon/Text").GetComponent<Text>();
        m_BuyBtn = transform.Find("BuyBtn").GetComponent<Button>();
        m_BuyCostText = m_BuyBtn.GetComponentInChildren<Text>(true);
        m_BuyObj = m_BuyBtn.gameObject;
        m_ActivatedObj = transform.Find("ActivatedBtn").gameObject;
        m_LockObj = transform.Find("LockBtn").gameObject;
        // The purchase image is the buy button's own Image, not a separate child.
        m_GetCoinImg = m_BuyBtn.GetComponent<Image>();

        m_BuyBtn.onClick.AddListener(() =>
        {
            OnBuyBtn();
        });
    }

    void OnBuyBtn()
    {
        SoundMgr.Inst.PlaySound("button");
        // Cost is the parsed string Value of the money data for this entry's price and unit;
        // int.Parse throws if that value is not a plain integer.
        int cost = int.Parse(PowerUpMgr.getMoneydata(data.cell.equip_price, data.cell.equip_price_unit).Value);
        if (Global.gPlayerData.iOwnCoin >= cost)
        {
            // Coins are deducted and the state set before the manager stores the entry and
            // rebuilds its list, so the refresh events below redraw from updated data.
            Global.gPlayerData.iOwnCoin -= cost;
            data.tokenCoinState = TokenCoinState.Activated;
            GameEvents.uiEvent.RefreshOwnCoinText(Global.gPlayerData.iOwnCoin.ToString());
            TokenCoinMgr.getInstance().UpdateTokenCoinData(data);
            TokenCoinMgr.getInstance().InitTokenCoinList();

            if (GameEvents.uiEvent.RefreshCoinShop != null)
            {
                GameEvents.uiEvent.RefreshCoinShop();
            }

            if (GameEvents.uiEvent.RefreshBuyGunBtn != null)
            {
                GameEvents.uiEvent.RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveFish());
            }
        }
        else
        {
            // When the player cannot afford the item, the coin exchange page opens instead and
            // nothing is deducted.
            PageMgr.ShowPage<UICoinExchange>();
        }
    }

    public override void updateItem(int _index)
    {
        base.updateItem(index);
        index = _index;
        // The list holds one cell per equipment config row, so cells past the end of the manager's
        // token-coin list are hidden rather than bound.
        if (index >= TokenCoinMgr.getInstance().m_TokenCoinDataList.Count)
        {
            _go.SetActive(false);
            return;
        }

        data = TokenCoinMgr.getInstance().m_TokenCoinDataList[index];
        _go.SetActive(true);
        Config.EquipmentInfoCell cell = Config.EquipmentInfoConfig.getInstace().getCell(data.id);
        Global.SetText(m_NameText, cell.equip_name);
        switch (data.tokenCoinType)
        {
            case TokenCoinType.Profit:
                // equip_value is a fraction shown as a rounded-up percent: 0.25 gives "+25%" for
                // Profit and "25%OFF" for Discount.
                m_IconText.text = "+" + Mathf.Ceil(cell.equip_value * 100) + "%";
                m_IconImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/icon_Profit");
                break;
            case TokenCoinType.Discount:
                m_IconText.text = Mathf.Ceil(cell.equip_value * 100) + "%OFF";
                m_IconImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/icon_Discount");
                break;
        }

        // The localized description is a format string that receives the same percent, unrounded.
        Global.SetText(m_DescText, string.Format(Global.GetLanguageText(cell.equip_desc), cell.equip_value * 100), null, false);
        Config.unitsCell unitCell = Config.unitsConfig.getInstace().getCell(cell.equip_price_unit);
        m_BuyCostText.text = cell.equip_price + unitCell.unit;
        switch (data.tokenCoinState)
        {
            case TokenCoinState.Activated:
                m_ActivatedObj.SetActive(true);
                m_BuyObj.SetActive(false);
                m_LockObj.SetActive(false);
                break;
            case TokenCoinState.Current:
                m_BuyObj.SetActive(true);
                m_ActivatedObj.SetActive(false);
                m_LockObj.SetActive(false);
                int cost = int.Parse(PowerUpMgr.getMoneydata(data.cell.equip_price, data.cell.equip_price_unit).Value);
                // The buy button stays visible but is disabled while the player holds fewer coins
                // than the cost; the early return skips nothing else, because the switch is the
                // last step.
                if (Global.gPlayerData.iOwnCoin < cost)
                {
                    m_BuyBtn.interactable = false;
                    return;
                }
                m_BuyBtn.interactable = true;
                break;
            case TokenCoinState.Lock:
                m_LockObj.SetActive(true);
                m_ActivatedObj.SetActive(false);
                m_BuyObj.SetActive(false);
                break;
        }

    }
}
