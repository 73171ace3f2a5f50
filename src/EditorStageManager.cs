using Framework.Attributes;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Lists stages in a scroll view; Edit opens the main editor in Stage mode with no layout data
/// attached.
/// </summary>
public class EditorStageManager : UIPage
{
    private GameObject m_scrollView;
    private VerticalScrollMove _layoutList;

    public EditorStageManager()
        : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = @"UIPrefab/StageEditor/EditorStageManager";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    private void registerCompents()
    {
        RegistBtnAndClick("bgframe/btn_close", onBtnClose);
        RegistBtnAndClick("bgframe/btnAdd", onBtnAddStage);
        RegistBtnAndClick("bgframe/btnDelete", onBtnDeleteStage);
        RegistBtnAndClick("bgframe/btnEdit", onBtnEditStage);
        _layoutList = RegistCompent<VerticalScrollMove>("bgframe/previewBg/scrollview");
        m_scrollView = _layoutList.gameObject;
    }    
    
    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void clickStagePreviewLayout(EditorPreviewItem item)
    {
        
    }

    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<EditorStageManager>();
    }

    private void onBtnAddStage(string btnName)
    {
        
    }

    private void onBtnDeleteStage(string btnName)
    {
        
    }

    private void onBtnEditStage(string btnName)
    {
        // This page closes before the editor opens, so returning needs to reopen it.
        PageMgr.ClosePage<EditorStageManager>();
        PageMgr.ShowPage<EditorUIMain>(new EditorData() { mode = EditorMode.Stage });
    }    
}
