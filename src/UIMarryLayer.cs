using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Three hidden brides. Tapping one reveals a random wife and opens UIMarryResult; the remove
/// button reveals an ugly one in its slot instead.
/// </summary>
public class UIMarryLayer : UIPage
{
    public UIMarryLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIMarryLayer";
    }

    private List<Image> _maskWifeArray;
    private List<Image> _tipFingers;
    private List<Image> _unmaskWifeArray;
    private List<Image> _tmpMaskJudges;
    private List<Image> _tmpUnMaskJudges;

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        MarryUtils.init();
        // Must run before initFingerActions, which loops over _tipFingers; that list is empty
        // until registerCompents fills it.
        registerCompents();
        initFingerActions();
        // Hook raised by UIMarryResult's reselect button, so this page resets while staying open.
        GameEvents.uiEvent.reselectWife = reselectWife;
    }

    //Register and initialize all buttons and UI components
    private void registerCompents()
    {
        _maskWifeArray = new List<Image>();
        _tipFingers = new List<Image>();
        _unmaskWifeArray = new List<Image>();
        _tmpMaskJudges = new List<Image>();
        _tmpUnMaskJudges = new List<Image>();

        RegistBtnAndClick("btn_close", onBtnClose);
        RegistBtnAndClick("img_bottom_bg/btn_remove_one_ugly", onBtnRemoveOneUglyWife);

        for (int i = 0; i < 3; i++)
        {
            RegistBtnAndClick("node_wife/mask_wife/btn_bride_" + i, onClickMaskWife);
            _maskWifeArray.Add(RegistCompent<Image>("node_wife/mask_wife/btn_bride_" + i));
            _tipFingers.Add(RegistCompent<Image>("node_wife/mask_wife/img_finger_" + i));
            _unmaskWifeArray.Add(RegistCompent<Image>("node_wife/unmask_wife/img_wife_" + i));
        }
    }

    public override void Active()
    {
        base.Active();
        SoundMgr.Inst.PlaySound("win");
    }

    public override void Refresh()
    {
        base.Refresh();
        // Each refresh starts a round with all three slots hidden and both judge lists full again.
        resetMaskAndUnMaskJudges();
    }

    //an event listener when old useless wife is rejected and a new wife has been generated
    public void reselectWife()
    {
        resetMaskAndUnMaskJudges();
    }

    private void updateShareAndAdButtons()
    {
    }

    public override void Hide()
    {
        base.Hide();
    }

    //Invoker setups
    #region 

    //Reset masked and unmasked wife judges
    private void resetMaskAndUnMaskJudges()
    {
        _tmpMaskJudges.Clear();
        _tmpUnMaskJudges.Clear();
        // The judge lists hold the same Image references in slot order. Items are removed from
        // them, never from the originals, so they track which slots are still hidden.
        _maskWifeArray.ForEach(i => _tmpMaskJudges.Add(i));
        _unmaskWifeArray.ForEach(i => _tmpUnMaskJudges.Add(i));

        //Reset wife appear status
        foreach(var mask in _maskWifeArray)
        {
            mask.gameObject.SetActive(true);
        }

        foreach(var unmask in _unmaskWifeArray)
        {
            unmask.gameObject.SetActive(false);
        }

        foreach(var m in _tipFingers)
        {
            m.gameObject.SetActive(true);
        }
    }

    //Adds tapping animations to all finger tips
    private void initFingerActions()
    {
        for (int i = 0;i < _tipFingers.Count;i++)
        {
            var finger = _tipFingers[i];
            var delay = (float)CSUtils.randomFloat(0, 1);
            doFingerMoveAction(finger, delay);
        }
    }

    private void doFingerMoveAction(Image finger, float delay = 0)
    {
        if (finger != null)
        {
            var startValue = finger.rectTransform.anchoredPosition;
            // Starts 30 above the layout position and yoyos 50 down. At anchored y 100 the finger
            // moves between 130 and 80.
            startValue.y += 30;
            finger.rectTransform.anchoredPosition = startValue;

            // The tween drives a local copy; OnUpdate writes it to anchoredPosition. Loops -1
            // repeats forever.
            var tween = DOTween.To(() => startValue, x => startValue = x, new Vector2(startValue.x, startValue.y - 50f), 0.5f)
            .SetEase(Ease.InSine)
            .SetLoops(-1, LoopType.Yoyo);

            //Adds callback to assign start value
            tween.OnUpdate(() =>
            {
                finger.rectTransform.anchoredPosition = startValue;
            });
        }
    }
    #endregion

    //Checker setups
    #region

    //checks before passing one ugly wife
    private bool checkIfNeedToPassUglyWife()
    {
        // At least one slot must stay hidden for the player to pick, so passing stops at one left.
        if (_tmpMaskJudges.Count <= 1)
        {
            UIRoot.CreatePromptText("UIPrefab/TitleText", "没有丑妻了！");
            return false;
        }
        return true;
    }

    //Disables buttons during some actions are taken
    private void enableAllButtons(bool enable)
    {
        
    }
    #endregion

    //Actor setups
    #region

    //Picks a random masked wife and replace it with an unmasked wife forcibly
    //Invokers would be the ad button or the share button
    private void doPassOneUglyWife() 
    {
        var maskArray = _tmpMaskJudges;
        var randomIndex = CSUtils.randomInt(0, maskArray.Count - 1);
        var target = maskArray[randomIndex];
        // Taken before removal. The judge lists shrink, so their positions stop matching the fixed
        // slot index used by the arrays.
        var indexInOriginArray = _maskWifeArray.IndexOf(target);
        _tmpMaskJudges.RemoveAt(randomIndex);
        // Both judge lists are removed at the same position, which keeps them aligned slot for
        // slot.
        _tmpUnMaskJudges.RemoveAt(randomIndex);

        //Generates an ugly wife
        var wife = MarryUtils.getRandomWife(WifeType.Ugly);
        _showUnMaskOneWife(wife, indexInOriginArray, () => 
        {
            enableAllButtons(true);
        });
        
        enableAllButtons(false);
        updateShareAndAdButtons();
    }

    //A reusable UI operator, specified for showing a new wife
    private void _showUnMaskOneWife(Config.wifeCell wife, int index, Action callback)
    {
        var maskedOne = _maskWifeArray[index];
        var unmaskedOne = _unmaskWifeArray[index];
        _tipFingers[index].gameObject.SetActive(false);
        maskedOne.gameObject.SetActive(false);
        unmaskedOne.gameObject.SetActive(true);

        //Update wife image
        var path = "UIAtlas/woman/" + wife.img;
        unmaskedOne.sprite = Game.ResourceMgr.LoadSprite(path);
        unmaskedOne.SetNativeSize();
        callback?.Invoke();
    }

    //Generates a random wife, take care about the judge array first
    private void getOneRandomWife(int index, Action<Config.wifeCell> callback)
    {
        //The probabilty of generating a randome ugly wife decreases as the ugly count reduces
        var generateThreshold = 0.5f;
        // This holds the still-hidden slots, which only shrink through passes. 3 hidden gives a
        // 50% ugly chance, 2 gives 25%, 1 gives none.
        var hiddenSlots = _tmpUnMaskJudges;
        if (hiddenSlots.Count == 2)
        {
            generateThreshold = 0.25f;
        }
        else if (hiddenSlots.Count == 1)
        {
            generateThreshold = 0.0f;
        }

        // A threshold of 0 yields Beauty for any non-negative roll.
        WifeType type = CSUtils.randomFloat(0,1) < generateThreshold ? WifeType.Ugly : WifeType.Beauty;

        var wife = MarryUtils.getRandomWife(type);
        _showUnMaskOneWife(wife, index, () =>
        {
            enableAllButtons(true);
            callback?.Invoke(wife);
        });

        
        enableAllButtons(false);
    }
    #endregion

    //Event callback setups
    #region
private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIMarryLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }

    //Passes an ugly wife whether by sharing or bloody cost(a.k.a ads)
    private void onBtnRemoveOneUglyWife(string btnName)
    {
        if(checkIfNeedToPassUglyWife())
        {
            doPassOneUglyWife();
        }
    }

    private void onClickMaskWife(string btnName)
    {
        // The slot comes from the last '_' segment of the name: "btn_bride_2" gives 2. A name
        // without a numeric suffix makes int.Parse throw.
        var strs = btnName.Split('_');
        var index = int.Parse(strs[strs.Length - 1]);

        getOneRandomWife(index, wife => 
        {
            // The revealed wife becomes the page data that UIMarryResult reads as m_data.
            PageMgr.ShowPage<UIMarryResult>(wife);
        });
    }
    #endregion
}
