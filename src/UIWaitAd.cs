using UnityEngine;

/// <summary>
/// Shown while a rewarded ad is still loading; while it shows, further ad requests are refused.
/// </summary>
public class UIWaitAd : UIPage
{
    public static bool isWaitLoadingAd = false;

    public UIWaitAd() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIWaitAd";
    }

    public override void Active()
    {
        base.Active();
        isWaitLoadingAd = true;
    }

    public override void Hide()
    {
        base.Hide();
        isWaitLoadingAd = false;
    }

    /// <summary>
    /// The ad did not load in time: tells the player there is no ad and closes.
    /// </summary>
    public void HideAndShowText()
    {
        UIRoot.CreatePromptText("UIPrefab/titleText", "暂无广告，请稍后再试");
        PageMgr.ClosePage<UIWaitAd>();
    }
}
