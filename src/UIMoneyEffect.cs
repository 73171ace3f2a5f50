using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin or diamond fly effect: the icon flies from the screen centre to the money bar icon, then
/// the page closes itself. m_data is a list of the target position (Vector2) and the MoneyType.
/// </summary>
public class UIMoneyEffect : UIPage
{
    private Image _icon;
    private Tween _flyTween;

    public UIMoneyEffect() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIMoneyEffect";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        _icon = RegistCompent<Image>("icon");
    }

    public override void Refresh()
    {
        base.Refresh();
        List<object> data = m_data as List<object>;
        Vector3 to = (Vector2)data[0];
        bool isDiamond = (MoneyType)data[1] == MoneyType.Diamond;
        _icon.sprite = Game.ResourceMgr.LoadSprite(isDiamond ? "UIAtlas/main/mergegun_diamond" : "UIAtlas/main/mergegun_coin");

        if (_flyTween != null)
        {
            _flyTween.Kill();
        }
        Vector3 from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        float value = 0;
        _icon.transform.position = from;
        _flyTween = DOTween.To(() => value, x => value = x, 1, 0.5f).SetEase(Ease.InSine);
        _flyTween.OnUpdate(() =>
        {
            _icon.transform.position = Vector3.Lerp(from, to, value);
        });
        _flyTween.OnComplete(() =>
        {
            PageMgr.ClosePage<UIMoneyEffect>();
        });
    }
}
