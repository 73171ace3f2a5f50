/*
 * Lists the officer positions from positionConfig in a vertical scroll list, one OfficerItem per
 * config row. Each cell maps its list index to a config id and shows either an unlocked state or
 * the stage that unlocks it, using the player's passed-stage count. Refreshing the page refreshes
 * the list so those states follow current progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OfficerItem : ItemCell
{
    private Image _officerIcon;
    private Text _textId;
    private Text _textName;
    private Text _textDesc;
    private Color _originColor;

    public override void Init(GameObject go)
    {
        base.Init(go);
        _officerIcon = transform.Find("Icon").GetComponent<Image>();
        _textId = transform.Find("text_Id").GetComponent<Text>();
        _textName = transform.Find("text_name").GetComponent<Text>();
        _textDesc = transform.Find("txt_desc").GetComponent<Text>();
        // The original description colour is kept so that a reused cell can go back to it when it
        // shows a locked officer.
        _originColor = _textDesc.color;
    }

    /// <summary>
    /// index is fixed in offciers
    /// </summary>
    /// <param name="index"></param>
    public override void updateItem(int index)
    {
        base.updateItem(index);
        // List indices start at 0 and config ids at 1, so index 0 looks up id "1".
        var id = string.Format("{0:D}", index+1);
        var data = Config.positionConfig.getInstace().getCell(id);
        if(data != null)
        {
            //Sets up officer infos
            _textId.text = id;
            _textName.text = data.positionname;

            //Sets up officer description texts
            //Case when officer is already unlocked
            if(Global.gPlayerData.iPassStage >= data.level)
            {
                _textDesc.text = "已解锁";
                _textDesc.color = new Color(0.2784314f, 0.6666667f, 0.22352941f, 1);
            }
            else
            {
                _textDesc.text = string.Format("{0:S}{1:D2}{2:S}", "完成",  data.level, "关解锁");
                _textDesc.color = _originColor;
            }
        }
    }
}

public class UIOfficer : UIPage
{
    #region UI components
    private Button _btnClose;
    private GameObject m_scrollView;
    private VerticalScrollMove _officerList;
    #endregion

    public UIOfficer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIOfficer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    #region internal helpers
    private void registerCompents()
    {
        //registers ui components
        _btnClose = RegistBtnAndClick("btnClose", onBtnClose);
        _officerList = RegistCompent<VerticalScrollMove>("scrollView");

        var totalOfficers = Config.positionConfig.getInstace().RowNum;
        // The list is sized to the number of config rows, so every position gets one cell.
        _officerList.InitListData<OfficerItem>(totalOfficers);

        m_scrollView = _officerList.gameObject;
    }
    #endregion

    #region interface overrides

    public override void Refresh()
    {
        base.Refresh();
        // Redraws the cells so that unlock states reflect the stages passed since the page was
        // last shown.
        _officerList.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }
    #endregion

    #region callback of UI components
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIOfficer>();
    }
    #endregion
}
