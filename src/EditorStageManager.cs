/*
 * The stage list is rebuilt from EditorlUtil.getStageNums on every Refresh, and a list index maps
 * into _stageNums to get the stage number. Delete removes that stage's JSON file under stageDir
 * and refreshes; Add swaps this page for the template manager. Edit loads the stage through
 * EditorMatrix.loadStageJson, turns it into an idiom layout and passes both layout and stage
 * number to EditorUIMain.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Lists the saved stages in a scroll view; Edit opens the selected stage in the main editor in
/// Stage mode.
/// </summary>
public class EditorStageManager : UIPage
{
    private GameObject m_scrollView;
    private VerticalScrollMove _layoutList;
    private List<int> _stageNums;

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

        // Plain assignment replaces any earlier handler, so preview clicks on the stage page
        // select rows in this list.
        GameEvents.uiEvent.clickStagePreviewLayout = clickStagePreviewLayout;
    }    
    
    public override void Refresh()
    {
        base.Refresh();
        // Reading the numbers again on each Refresh lets a deleted file drop out of the list.
        _stageNums = EditorlUtil.getStageNums();
        _layoutList.InitListData<EditorPreviewItem>(_stageNums.Count);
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
        _layoutList.setSelect(item);
    }

    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<EditorStageManager>();
    }

    private void onBtnAddStage(string btnName)
    {
        PageMgr.ClosePage<EditorStageManager>();
        PageMgr.ShowPage<EditorTplManager>();
    }

    private void onBtnDeleteStage(string btnName)
    {
        var index = _layoutList.getCurSelectedIndex();
        // A negative index means no row is selected.
        if (index < 0)
        {
            return;
        }
        // Stage 7 deletes stageDir + "7.json".
        File.Delete(EditorlUtil.stageDir + _stageNums[index] + ".json");
        Refresh();
    }

    private void onBtnEditStage(string btnName)
    {
        var index = _layoutList.getCurSelectedIndex();
        if (index < 0)
        {
            return;
        }
        // This page closes before the editor opens.
        PageMgr.ClosePage<EditorStageManager>();
        var layout = EditorlUtil.getStageIdiomLayout(EditorMatrix.loadStageJson(_stageNums[index]));
        PageMgr.ShowPage<EditorUIMain>(new EditorData() { mode = EditorMode.Stage, data = layout, stageIndex = _stageNums[index] });
    }    
}
