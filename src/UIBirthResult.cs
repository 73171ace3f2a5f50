/*
 * Shows a random child of the type chosen in UIBirthLayer, with a background light that spins
 * forever. Refresh reads the ChildType from the page data and loads that child's portrait. Closing
 * or accepting closes both birth pages and adds the child to player data. Reselecting closes only
 * this page and asks UIBirthLayer for a new question through the uiEvent hook.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIBirthResult : UIPage
{
    private Image _imgBgLight;
    private Image _imgHead;

    private Config.childCell _child;
    public UIBirthResult() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIBirthResult";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();

        // Turns the light a full 360 degrees every 5 seconds at constant speed. SetLoops(-1)
        // repeats the turn without end.
        Tween tween = _imgBgLight.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        tween.SetLoops(-1);
        tween.Play();
    }

    private void registerCompents()
    {
        RegistBtnAndClick("btn_close", OnBtnClose);
        RegistBtnAndClick("img_bottom_bg/btn_accept_child", OnBtnAcceptChild);
        RegistBtnAndClick("img_bottom_bg/btn_reselect_child", OnBtnReselectChild);

        _imgBgLight = RegistCompent<Image>("img_bg_light");
        _imgHead = RegistCompent<Image>("img_child_head");
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Refresh()
    {
        base.Refresh();
        updateChildInfo();
    }

    private void updateChildInfo()
    {
        // m_data is the ChildType passed to ShowPage by UIBirthLayer.doAnswerQuestion.
        Config.childCell data = BirthUtils.getRandomChild((ChildType)m_data);
        if (data != null)
        {
            // When no child is found, _child keeps the previous pick, and accepting would add that
            // one.
            _child = data;
            Sprite sp = Game.ResourceMgr.LoadSprite("UIAtlas/judge/baby/baby_" + data.img);
            _imgHead.sprite = sp;
        }
    }

    private void doAcceptChild()
    {
        Config.childCell data = _child;
        if (data != null)
        {
            var id = BirthUtils.getChildIdByData(data);
            // Adds the child before the current birth id is set to -1.
            Global.gPlayerData.addChild(id);
            BirthUtils.setCurBirthId(-1);
        }

        // The list and menu refresh events fire even when no child was added.
        GameEvents.uiEvent.updateChildList();
        GameEvents.uiEvent.updateMainMenuBtnStates();
    }

    #region event
    void OnBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIBirthResult>();
        PageMgr.ClosePage<UIBirthLayer>();
        doAcceptChild();
    }

    void OnBtnAcceptChild(string btnName)
    {
        PageMgr.ClosePage<UIBirthResult>();
        PageMgr.ClosePage<UIBirthLayer>();
        doAcceptChild();
    }

    void OnBtnReselectChild(string btnName)
    {
        PageMgr.ClosePage<UIBirthResult>();
        // This runs the handler UIBirthLayer registered in Awake, which draws a new wife and
        // question.
        GameEvents.uiEvent.updateBirthQuestion();
    }
    #endregion
}
