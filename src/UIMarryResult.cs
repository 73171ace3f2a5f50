/*
 * Shows the wife chosen on the marry layer and lets the player keep her or pick again. The page's
 * data, m_data, must be a Config.wifeCell; Refresh reads it for the name and the sprite, and
 * accepting reads it again for the wife id. Close and accept both shut this page and UIMarryLayer
 * and then record the wife. Reselect shuts only this page and raises the reselectWife event, which
 * UIMarryLayer handles by resetting its masked slots.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMarryResult : UIPage
{
    private Image _imgBgLight;
    private Image _imgWife;
    private Text _textName;



    public UIMarryResult() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIMarryResult";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        //Adds endless rotate effect to the background light
        Tweener rotateTween = _imgBgLight.transform.DOLocalRotate(new Vector3(0, 0, 360), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        // A loop count of -1 repeats the 5-second, 360-degree turn forever; FastBeyond360 makes
        // the 360 a full turn rather than no turn at all.
        rotateTween.SetLoops(-1);
        rotateTween.Play();
    }

    //Register buttons and UI components
    private void registerCompents()
    {
        RegistBtnAndClick("btn_close", OnBtnClose);
        RegistBtnAndClick("img_bottom_bg/btn_accept_wife", OnBtnAcceptWife);
        RegistBtnAndClick("img_bottom_bg/btn_reselect_wife", OnBtnReselectWife);
        _imgBgLight = RegistCompent<Image>("img_bg_light");
        _imgWife = RegistCompent<Image>("img_wife");
        _textName = RegistCompent<Text>("img_name_bg/text_name");
    }

    #region interface overrides

    public override void Active()
    {
        base.Active();
    }

    public override void Refresh()
    {
        base.Refresh();
        //Dispatch wife infos and build wife image
        updateWifeInfo();
    }
    #endregion

    //Sets wife image and name
    private void updateWifeInfo()
    {
        // The cast throws if the page was shown with data that is not a Config.wifeCell.
        var wife = (Config.wifeCell)m_data;

        //Update wife name
        _textName.text = wife.name;

        //Update wife image
        _imgWife.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/woman/" + wife.img);
        _imgWife.SetNativeSize();
    }

    private void doAcceptWife()
    {
        //update player marry statuses and wife list here
        int wifeId = MarryUtils.getWifeIdByData((Config.wifeCell)m_data);
        // The wife id is added to the player's data before the events fire, so the wife list and
        // the main menu buttons refresh from the new state.
        Global.gPlayerData.addWife(wifeId);
        MarryUtils.setCurMarryId(-1);
        GameEvents.uiEvent.updateMarryWifeList.Invoke();
        GameEvents.uiEvent.updateMainMenuBtnStates.Invoke();
    }

    #region Event callbacks
    /// <summary>
    /// Closing is handled the same way as accepting, so leaving this page always keeps the shown
    /// wife.
    /// </summary>
    private void OnBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIMarryResult>();
        PageMgr.ClosePage<UIMarryLayer>();
        doAcceptWife();
    }

    private void OnBtnAcceptWife(string btnName)
    {
        PageMgr.ClosePage<UIMarryResult>();
        PageMgr.ClosePage<UIMarryLayer>();
        doAcceptWife();
    }

    private void OnBtnReselectWife(string btnName)
    {
        //Generates another wife here
        PageMgr.ClosePage<UIMarryResult>();
        // UIMarryLayer stays open, and its handler puts all three slots back behind their masks
        // for a new pick.
        GameEvents.uiEvent.reselectWife.Invoke();
    }

    #endregion
}
