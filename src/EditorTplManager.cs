/*
 * Lists layout templates from LayoutTplUtil and opens the selected one in the main editor in
 * LayoutTpl mode. The list length is read once in Awake; Refresh only redraws the existing rows.
 * Preview clicks arrive through GameEvents and select the matching row, and the selected index
 * picks the template that is converted into an idiom layout.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class EditorTplManager : UIPage {
    private GameObject m_scrollView;
    private VerticalScrollMove _layoutList;

    public EditorTplManager()
        : base(UIType.Fixed, UIMode.DoNothing, UICollider.None) {
        uiPath = @"UIPrefab/StageEditor/EditorTplManager";
    }

    public override void Awake(GameObject go) {
        base.Awake(go);
        registerCompents();
    }

    private void registerCompents() {
        RegistBtnAndClick("bgframe/btn_close", onBtnClose);
        RegistBtnAndClick("bgframe/btnAdd", onBtnAddTpl);
        RegistBtnAndClick("bgframe/btnDelete", onBtnDeleteTpl);
        RegistBtnAndClick("bgframe/btnEdit", onBtnEditTpl);
        _layoutList = RegistCompent<VerticalScrollMove>("bgframe/previewBg/scrollview");

        var count = LayoutTplUtil.getTotalTplCount();
        _layoutList.InitListData<EditorPreviewItem>(count);
        m_scrollView = _layoutList.gameObject;
        
        // Plain assignment replaces any earlier handler, so template preview clicks select rows in
        // this list.
        GameEvents.uiEvent.clickTplPreviewLayout = onClickPreviewTpl;
    }

    public override void Refresh() {
        base.Refresh();
        _layoutList.Refresh();
    }

    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        base.Hide();
    }

    private System.Collections.Generic.List<LayoutIdiomItem> getStageIdiomLayout()
    {        
        // The template is looked up by the list's selected index, in LayoutTplUtil's order.
        var tplItem = LayoutTplUtil.getTplConfigInOrder(_layoutList.getCurSelectedIndex());        
        return LayoutTplUtil.convertTplToStageIdiomLayout(tplItem);
    }

    private void onClickPreviewTpl(EditorPreviewItem item)
    {
        _layoutList.setSelect(item);
    }

    private void onBtnClose(string btnName) {
        PageMgr.ClosePage<EditorTplManager>();
    }

    private void onBtnAddTpl(string btnName) {

    }

    private void onBtnDeleteTpl(string btnName) {

    }

    private void onBtnEditTpl(string btnName) {
        PageMgr.ClosePage<EditorTplManager>();
        // The layout is passed without a stage number, unlike the stage page's Edit.
        PageMgr.ShowPage<EditorUIMain>(new EditorData() { mode = EditorMode.LayoutTpl, data = getStageIdiomLayout() });
    }
}
