/*
 * Fills one row of the diamond shop list. Init finds the name and price labels and the buy button
 * under the row, hides the promotion and hot icons, and wires the button to onBuyClick. updateItem
 * reads the shop list from UIDiamondShopMgr, hides the row if its index is past the end, and
 * otherwise stores that product and shows its diamond amount and localized price. Clicking shows a
 * UIMask page, then passes the stored product's data to ThirdPartPay.StartPurchase.
 */
using Config;
using UnityEngine;
using UnityEngine.UI;

public class DiamondShopItem : ItemCell
{
    private Text nameText;
    private Text promotionNameText;
    private Text priceText;
    private GameObject promotionObj;
    private GameObject hotObj;
    private Button shopButton;
    private UIDiamondShopMgr.ProductItem data;

    public override void Init(GameObject go)
    {
        base.Init(go);
        nameText = transform.Find("name").GetComponent<Text>();
        promotionNameText = transform.Find("PromotionIcon/PromotionName").GetComponent<Text>();
        priceText = transform.Find("ShopButton/priceText").GetComponent<Text>();
        shopButton = transform.Find("ShopButton").GetComponent<Button>();
        promotionObj = transform.Find("PromotionIcon").gameObject;
        promotionObj.SetActive(false);
        hotObj = transform.Find("HotIcon").gameObject;
        hotObj.SetActive(false);

        shopButton.onClick.AddListener(() => { onBuyClick(); });
    }

    void onBuyClick()
    {
        PageMgr.ShowPage<UIMask>();
        ThirdPartPay.GetInstance().StartPurchase(data.data);
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        var list = UIDiamondShopMgr.GetInstance().GetShopList();
        // A row whose index is beyond the list is hidden and keeps its old data. For example, with
        // 3 products, index 3 hides the row and indices 0 to 2 show it.
        if (index > list.Count - 1)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        // onBuyClick purchases whatever product was stored here last, so the row must be updated
        // before its button can buy the right item.
        data = list[index];
        nameText.text = "X" + UIDiamondShopMgr.GetInstance().GetDiamondByType(data.type);
        priceText.text = data.data.metadata.localizedPriceString;
    }
}
