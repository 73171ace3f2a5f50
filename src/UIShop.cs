/*
 * Shop page with two tabs: one lists guns and one lists token-coin items, each in a vertical
 * scroll list sized from its config's row count. Tab clicks swap which list is active and move the
 * selector image. The page also refreshes the token-coin list whenever RefreshCoinShop fires,
 * which CoinItem raises after a purchase.
 */
using DG.Tweening;

using UnityEngine.UI;
using UnityEngine;

public class UIShop : UIPage
{
    private Button _btnClose;

    Image m_Tabbg;
    Image m_TabSelector;
    GameObject m_GunsScrollView, m_OtherScrollView;
    /// <summary>
    /// Static, so the last chosen tab is shared across instances and readable from elsewhere.
    /// </summary>
    public static ShopTabType m_ShopTabType;

    public UIShop() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIShop";
        topmode = UITopMode.AddTop;
    }
    RectTransform currency;
    GameObject objMoneyGroup;
    VerticalScrollMove _GunsList;
    VerticalScrollMove _OtherList;
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    private void registerCompents()
    {
        _btnClose = RegistBtnAndClick("btnClose", onBtnClose);
        _GunsList = RegistCompent<VerticalScrollMove>("GunsScrollView");
        int itemNum = Config.gunConfig.getInstace().RowNum;
        // One cell per gun config row; the other list gets one CoinItem per equipment row, and
        // CoinItem hides cells that have no matching token-coin data.
        _GunsList.InitListData<ShopItem>(itemNum);

        _OtherList = RegistCompent<VerticalScrollMove>("OtherScrollView");
        int otherItemNum = Config.EquipmentInfoConfig.getInstace().RowNum;
        _OtherList.InitListData<CoinItem>(otherItemNum);

        m_Tabbg = RegistCompent<Image>("tabbg");
        m_TabSelector = RegistCompent<Image>("tabbg/SelectImg");
        RegistBtnAndClick("tabbg/GunsText", onGunsTabClick);
        RegistBtnAndClick("tabbg/OtherText", onOtherTabClick);

        m_GunsScrollView = _GunsList.gameObject;
        m_OtherScrollView = _OtherList.gameObject;

        Global.SetText(RegistCompent<Text>("Text"), "shoptitle");

        // Stays subscribed so that purchases made from a CoinItem redraw this list.
        GameEvents.uiEvent.RefreshCoinShop += RefreshCoinListUI;
    }

    void onGunsTabClick(string btnName)
    {
        m_ShopTabType = ShopTabType.GunsTab;
        // The selector sits one selector-width to the left for the guns tab and at the origin for
        // the other tab.
        m_TabSelector.rectTransform.localPosition = new Vector3(-m_TabSelector.rectTransform.rect.width, 0, 0);
        m_GunsScrollView.SetActive(true);
        m_OtherScrollView.SetActive(false);
        _GunsList.Refresh();
    }

    void onOtherTabClick(string btnName)
    {
        m_ShopTabType = ShopTabType.OtherTab;
        m_TabSelector.rectTransform.localPosition = Vector3.zero;
        m_GunsScrollView.SetActive(false);
        m_OtherScrollView.SetActive(true);
        _OtherList.Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();
        _GunsList.Refresh();
        _OtherList.Refresh();
    }

    void RefreshCoinListUI()
    {
        _OtherList.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void onBtnClose(string btnName)
    {
        Debug.Log("onBtnClose");
        PageMgr.ClosePage<UIShop>();
    }
}
