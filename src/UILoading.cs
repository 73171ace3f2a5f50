/*
 * Loading screen that starts the async load of gameScene as soon as it wakes and fills sliderImg
 * from the reported progress. When loading ends it closes its page and destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

//加载界面
public class UILoading : UIPage
{

    //private property
    private Image sliderImg;

    private float curfillAmout = 0;

    //constructed function
    public UILoading() : base(UIType.Fixed, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UILoading";
    }

    //callback function
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        sliderImg = RegistCompent<Image>("sliderImg");
        SceneMgr.Inst.LoadSceneAsync("gameScene", OnLoadingEnd, OnLoading);
    }

    private void OnLoadingEnd()
    {
        PageMgr.ClosePage<UILoading>();
        Object.Destroy(transform.gameObject);
    }

    private void OnLoading(float progress)
    {
        // Keeps the highest progress seen so the bar never moves back: reports of 0.6 then 0.4
        // leave it at 0.6.
        curfillAmout = Mathf.Max(curfillAmout, progress);
        sliderImg.fillAmount = curfillAmout;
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
}
