/*
 * Shows a scrollable shop list and a close button that closes this page and the mask page
 * together. The row count comes from the shop manager's list and is read once, in Awake. Refresh
 * asks the list to redraw only once the list exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店界面
/// </summary>
public class UIDiamondShop : UIPage
{
    Button m_CloseBtn;
    VerticalScrollMove _UiList;//列表

    public UIDiamondShop() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIDiamondShop";
        this.topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        m_CloseBtn = RegistBtnAndClick("Image/CloseBtn", OnCloseBtn);

        _UiList = RegistCompent<VerticalScrollMove>("Image/ScrollView");
        int count = UIDiamondShopMgr.GetInstance().GetShopList().Count;
        _UiList.InitListData<DiamondShopItem>(count);
    }

    void OnCloseBtn(string btnName)
    {
        PageMgr.ClosePage<UIDiamondShop>();
        PageMgr.ClosePage<UIMask>();
    }

    public override void Refresh()
    {
        base.Refresh();
        // Guards against Refresh running while the list field is still unset.
        if (_UiList != null)
        {
            _UiList.Refresh();
        }
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

}
