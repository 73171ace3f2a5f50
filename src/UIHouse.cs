/*
 * Fixed page listing every house: Awake sizes the vertical scroll list to the house config's row
 * count with HouseItem cells, Refresh refreshes that list each time, and the close button closes
 * the page.
 */
using DG.Tweening;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class UIHouse : UIPage
{
    Button _btnClose;
    GameObject m_scrollView;
    VerticalScrollMove _housesList;

    GameObject objMoneyGroup;
    public UIHouse() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        this.uiPath = "UIPrefab/UIHouse";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();

        int rowCount = houseConfig.getInstace().RowNum;
        // Must follow registerCompents, which assigns _housesList.
        _housesList.InitListData<HouseItem>(rowCount);

    }



    private void registerCompents()
    {
        this._btnClose = RegistBtnAndClick("btnClose", onBtnClose);
        this._housesList = RegistCompent<VerticalScrollMove>("scrollView");
        this.m_scrollView = this._housesList.gameObject;
    }

    public override void Refresh()
    {
        base.Refresh();
        // Repeated on each refresh so rows can reflect the current passed stage.
        _housesList.Refresh();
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
        PageMgr.ClosePage<UIHouse>();
    }

}
