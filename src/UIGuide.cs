/*
 * Tutorial overlay that draws a mask, text and an animated finger for the current guideStep, using
 * data from GuideMgr. Refresh takes an optional List<GameObject> from m_data, moves those objects
 * under otherPar and remembers their parents. Hide puts them back once guideStep is 4 or more.
 * Steps up to 3 bounce the finger toward a data-given point, while steps 4 to 8 animate around the
 * first two listed objects. The Tween fields hold the running animations so they can be killed
 * before new ones start and again on Hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGuide : UIPage
{
    /// <summary>
    /// Set true in Refresh and false in Hide; because it is static, the flag is shared rather than
    /// per instance.
    /// </summary>
    public static bool isOnShow;

    //背景
    Image bgImg;
    //手指
    Image fingerImg;
    Image fingerImg2;
    //提示框背景
    Image imgDlgBg;
    //提示说明
    Text textDesc;
    /// <summary>
    /// 文本
    /// </summary>
    Text mergeTxt;

    /// <summary>
    /// 其他父节点
    /// </summary>
    Transform otherPar;
    /// <summary>
    /// 当前父节点
    /// </summary>
    List<Transform> listParent;

    /// <summary>
    /// 交互的单词块
    /// </summary>
    List<GameObject> _objList;
    /// <summary>
    /// 当前黑底的动画
    /// </summary>
    private Tween curTween;
    /// <summary>
    /// 移动动画
    /// </summary>
    Tween _curMoveTween;
    /// <summary>
    /// 淡入动画
    /// </summary>
    Tween _curFadeInTween;
    /// <summary>
    /// 淡出动画
    /// </summary>
    Tween _curFadeOutTween;


    public UIGuide() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIGuide";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        bgImg = RegistCompent<Image>("bgImg");
        fingerImg = RegistCompent<Image>("img_finger");
        fingerImg2 = RegistCompent<Image>("img_finger2");
        imgDlgBg = RegistCompent<Image>("imgTxtBg");
        textDesc = RegistCompent<Text>("imgTxtBg/Text");
        mergeTxt = RegistCompent<Text>("mergeTxt");

        otherPar = this.transform.Find("otherPar");
    }

    public override void Refresh()
    {
        base.Refresh();
        isOnShow = true;

        if (m_data != null)
        {
            _objList = m_data as List<GameObject>;
            processObjList(_objList);
        }

        // Runs after the reparenting, so the guided objects already sit under otherPar when the
        // step is drawn.
        maskRefresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
        // The reparented objects are returned only from step 4 on; at earlier steps they stay
        // under otherPar.
        if (Global.gPlayerData.guideStep >= 4)
        {
            EndLastGuide();
        }
        // The looping finger tweens stop here; Refresh starts them again when the page shows.
        KillMergeGuideTweens();
        if (curTween != null)
        {
            curTween.Kill();
        }
        isOnShow = false;
    }

    void processObjList(List<GameObject> objList = null)
    {
        if (objList == null || objList.Count == 0)
        {
            return;
        }
        // A fresh list is made on each call. Entry i holds the original parent of objList[i], and
        // EndLastGuide relies on that index match to restore them.
        listParent = new List<Transform>();
        for (int i = 0; i < objList.Count; i++)
        {
            listParent.Add(objList[i].transform.parent);
            objList[i].transform.SetParent(otherPar);
        }
    }

    void EndLastGuide()
    {
        if (_objList == null || listParent == null)
        {
            return;
        }
        // Both counts bound the loop, so a length mismatch between the two lists cannot index past
        // either one.
        for (int i = 0; i < _objList.Count && i < listParent.Count; i++)
        {
            _objList[i].transform.SetParent(listParent[i]);
        }
        // Clearing _objList makes any second call return early.
        _objList = null;
    }

    void maskRefresh()
    {
        string sceneName = SceneMgr.Inst.CurAcitveSceneName;
        // In the scene named editorScene, nothing is drawn or animated.
        if ("editorScene" == sceneName)
        {
            return;
        }

        try
        {
            // Any exception from the lookup or the display below is swallowed, and guideStep is
            // set to 10000 instead.
            GuideData curData = GuideMgr.Inst.getGuideData(Global.gPlayerData.guideStep);
            // Forced steps show the dark background and merge text. Other steps show the dialog
            // box instead, and hide it too when the step's text is empty.
            bgImg.gameObject.SetActive(curData.isForce);
            mergeTxt.gameObject.SetActive(curData.isForce);
            imgDlgBg.gameObject.SetActive(!curData.isForce);

            if (curData.isForce)
            {
                mergeTxt.text = curData.text;
            }
            else
            {
                if (curData.text != "")
                {
                    textDesc.text = curData.text;
                    imgDlgBg.rectTransform.anchoredPosition = curData.worldPos;
                }
                imgDlgBg.gameObject.SetActive(curData.text != "");
            }
            fingerAction(curData);
        }
        catch
        {
            Global.gPlayerData.guideStep = 10000;
        }

    }

    void fingerAction(GuideData data)
    {
        // Steps 3 and below use positions from the guide data; larger steps use the guided
        // objects.
        if (Global.gPlayerData.guideStep <= 3)
        {
            idiomFingerAction(data);
        }
        else
        {
            mergeFingerAction();
        }
    }

    void idiomFingerAction(GuideData data)
    {
        KillMergeGuideTweens();

        if (curTween != null)
        {
            curTween.Kill();
        }

        fingerImg.rectTransform.anchoredPosition = data.fingerEndWorldPos;
        Vector2 endPos = fingerImg.rectTransform.anchoredPosition;
        // For example, an end point of (0, 100) with distance 50 starts the finger at (0, 150) and
        // slides it down, restarting on every loop; data.speed is used as the duration in seconds.
        Vector2 sourcePos = new Vector2(endPos.x, endPos.y + data.distance);

        curTween = DOTween.To(() => sourcePos, x => sourcePos = x, endPos, data.speed)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Restart)
            .OnUpdate(() =>
            {
                fingerImg.rectTransform.anchoredPosition = sourcePos;
            });
    }

    void mergeFingerAction()
    {
        List<GameObject> cells = _objList;
        int step = Global.gPlayerData.guideStep;
        switch (step)
        {
            case 4:
            case 6:
            case 7:
                if (curTween != null)
                {
                    curTween.Kill();
                }
                // Requires _objList to hold at least two objects.
                loopFingerGuide(cells[0], cells[1]);
                break;
            case 5://第一个字块第一次合成
                KillMergeGuideTweens();
                fingerImg.color = Color.white;
                // Rotated 180 degrees on x so the finger is flipped vertically.
                fingerImg.rectTransform.localEulerAngles = new Vector3(180, 0, 0);

                //起始点
                fingerImg.transform.position = cells[0].transform.position;
                Vector2 p = fingerImg.rectTransform.anchoredPosition;
                // Starts 250 units above the first object and bobs down to 170 above it and back,
                // one second each way.
                p.y += 250;
                fingerImg.rectTransform.anchoredPosition = p;
                //终点
                curTween = DOTween.To(() => p, x => p = x, new Vector2(p.x, p.y - 80), 1).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo)
                    .OnUpdate(() =>
                    {
                        fingerImg.rectTransform.anchoredPosition = p;
                    });
                break;
            case 8://第一个字块第二次合成
                KillMergeGuideTweens();
                fingerImg.color = Color.white;
                fingerImg.rectTransform.localEulerAngles = Vector3.zero;

                //起始点
                fingerImg.transform.position = cells[0].transform.position;
                Vector2 p2 = fingerImg.rectTransform.anchoredPosition;
                // Starts 200 units below the first object, unflipped, and bobs up to 120 below it.
                p2.y -= 200;
                fingerImg.rectTransform.anchoredPosition = p2;
                //终点
                curTween = DOTween.To(() => p2, x => p2 = x, new Vector2(p2.x, p2.y + 80), 1).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo)
                    .OnUpdate(() =>
                    {
                        fingerImg.rectTransform.anchoredPosition = p2;
                    });
                break;
        }
    }

    void fingerMove(GameObject item1, GameObject item2, System.Action cb = null)
    {
        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
        }

        // Placed at item2 and then at item1 to read both ends in anchored coordinates; the move
        // takes one second.
        fingerImg.transform.position = item2.transform.position;
        var endPos = fingerImg.rectTransform.anchoredPosition;
        fingerImg.transform.position = item1.transform.position;
        Vector2 p = fingerImg.rectTransform.anchoredPosition;
        _curMoveTween = DOTween.To(() => p, x => p = x, endPos, 1);
        fingerImg.color = Color.white;
        _curMoveTween.SetEase(Ease.OutSine)
            .OnUpdate(() =>
            {
                fingerImg.rectTransform.anchoredPosition = p;
            })
            .OnComplete(() =>
            {
                if (cb != null)
                {
                    cb();
                }
            });
    }

    void fingerFadeIn(GameObject item1, System.Action cb = null)
    {
        if (_curFadeInTween != null)
        {
            _curFadeInTween.Kill();
        }

        fingerImg.transform.position = item1.transform.position;
        Color endColor = Color.white;
        // Fades alpha from 0 to 1 over 0.3 seconds at item1; fingerFadeOut takes 0.5 seconds to go
        // back to 0.
        Color sourceColor = new Color(1, 1, 1, 0);
        _curFadeInTween = DOTween.To(() => sourceColor, x => sourceColor = x, endColor, 0.3f);
        _curFadeInTween.SetEase(Ease.InSine)
            .OnUpdate(() =>
            {
                fingerImg.color = sourceColor;
            })
            .OnComplete(() =>
            {
                if (cb != null)
                {
                    cb();
                }
            });
    }

    void fingerFadeOut(System.Action cb = null)
    {
        if (_curFadeOutTween != null)
        {
            _curFadeOutTween.Kill();
        }

        Color endColor = new Color(1, 1, 1, 0);
        Color sourceColor = Color.white;
        _curFadeOutTween = DOTween.To(() => sourceColor, x => sourceColor = x, endColor, 0.5f);
        _curFadeOutTween.SetEase(Ease.InSine)
            .OnUpdate(() =>
            {
                fingerImg.color = sourceColor;
            })
            .OnComplete(() =>
            {
                if (cb != null)
                {
                    cb();
                }
            });
    }

    void loopFingerGuide(GameObject item1, GameObject item2)
    {
        KillMergeGuideTweens();

        fingerImg.rectTransform.localEulerAngles = Vector3.zero;
        // One cycle is fade in, a one-second move, then fade out, and the completion callbacks
        // start the next cycle. The chain stops only when KillMergeGuideTweens kills a tween in
        // it, since DOTween's Kill does not run OnComplete by default.
        fingerFadeIn(item1, () =>
        {
            fingerMove(item1, item2, () =>
            {
                fingerFadeOut(() =>
                {
                    loopFingerGuide(item1, item2);
                });
            });
        });
    }

    /// <summary>
    /// 清除所有动画
    /// </summary>
    void KillMergeGuideTweens()
    {
        // Each field is nulled as well as killed, so later checks find no running tween.
        if (_curFadeInTween != null)
        {
            _curFadeInTween.Kill();
            _curFadeInTween = null;
        }
        if (_curFadeOutTween != null)
        {
            _curFadeOutTween.Kill();
            _curFadeOutTween = null;
        }
        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
            _curMoveTween = null;
        }
    }
}//class_end
