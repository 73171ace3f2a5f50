/*
 * The editor's entry page, shown by EditorGameRoot on start, offering template management and
 * stage management. Awake registers its two buttons and initializes the template and random layout
 * utilities, so both are ready before either manager page or the main editor opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorSelectMode : UIPage {
    public EditorSelectMode()
        : base(UIType.Fixed, UIMode.DoNothing, UICollider.None) {
        uiPath = @"UIPrefab/StageEditor/EditorSelectMode";
    }

    public override void Awake(GameObject go) {
        base.Awake(go);
        registerCompents();

        LayoutTplUtil.init();
        RandLayoutUtil.init();
    }

    private void registerCompents() {
        RegistBtnAndClick("btn_tpl", onBtnTplManager);
        RegistBtnAndClick("btn_stage", onBtnStageManager);
    }

    public override void Refresh() {
        base.Refresh();        
    }

    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        base.Hide();
    }

    private void onBtnTplManager(string btnName)
    {
        PageMgr.ShowPage<EditorTplManager>();
    }

    private void onBtnStageManager(string btnName)
    {
        PageMgr.ShowPage<EditorStageManager>();
    }
}
