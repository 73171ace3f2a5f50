/*
 * Holds the eight hard-coded tutorial steps and moves the player through them. Awake builds the
 * step list. getGuideData looks a step up by a 1-based id. nextGuide advances
 * Global.gPlayerData.guideStep while guiding is on: past the last step it stores 10000 and closes
 * the UIGuide page, otherwise it can reopen that page with the given objects. The static actions
 * are hooks that other scripts assign and invoke.
 */
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideData
{
    public bool isForce;
    public string text;
    public Vector2 worldPos;
    public Vector2 fingerEndWorldPos;
    public int fingerDirection;
    public int distance;
    public float speed;
}

public class GuideMgr : MonoBehaviour
{
    public static Action<GameObject,GameObject> First;
    public static Action<GameObject> Second;
    public static Action<List<GameObject>> Thrid;
    public static Action<List<GameObject>> Fourth;
    public static Action EndThridGuide;

    private static GuideMgr _inst;
    /// <summary>
    /// On first access, adds the component to GameRoot's root object, whose Awake then builds the
    /// step list.
    /// </summary>
    public static GuideMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = GameRoot.Inst.RootObject.AddComponent<GuideMgr>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// 指引文字
    /// </summary>
    private List<GuideData> _guideDataList;
    private int guideNum;

    private void Awake()
    {
        // Only the first instance to wake becomes the singleton, but every instance still builds
        // its own list.
        if(_inst == null)
        {
            _inst = this;
        }
        initGuideData();
    }

    private void initGuideData()
    {
        _guideDataList = new List<GuideData>();

        GuideData firstData = new GuideData();
        firstData.text = "点击“山”字补全成语";
        firstData.worldPos = new Vector2(130, -190);
        firstData.fingerEndWorldPos = new Vector2(0, -420);
        firstData.fingerDirection = 2;
        firstData.distance = -100;
        firstData.speed = 0.8f;

        GuideData secondData = new GuideData();
        secondData.text = "点击已填字可以将其撤回";
        secondData.worldPos = new Vector2(50,310);
        secondData.fingerEndWorldPos = new Vector2(-60, 100);
        secondData.fingerDirection = 2;
        secondData.distance = -100;
        secondData.speed = 0.8f;

        GuideData thridData = new GuideData();
        // The third step shows no text, only the finger hint.
        thridData.text = "";
        thridData.worldPos = new Vector2(0,0);
        thridData.fingerEndWorldPos = new Vector2(0, -350);
        thridData.fingerDirection = 2;
        thridData.distance = -100;
        thridData.speed = 0.8f;

        // Steps four to eight set only isForce and text, so their positions, direction, distance
        // and speed keep the default zero values.
        GuideData forthData = new GuideData();
        forthData.isForce = true;
        forthData.text = "拖动合成两名相同的角色";

        GuideData fifthData = new GuideData();
        fifthData.isForce = true;
        fifthData.text = "点击按钮购买新角色";

        GuideData sixthData = new GuideData();
        sixthData.isForce = true;
        sixthData.text = "再次拖动合成两名相同的角色";

        GuideData seventhData = new GuideData();
        seventhData.isForce = true;
        seventhData.text = "保持这个节奏哦";

        GuideData eighthData = new GuideData();
        eighthData.isForce = true;
        eighthData.text = "快去答题吧";

        _guideDataList.Add(firstData);
        _guideDataList.Add(secondData);
        _guideDataList.Add(thridData);
        _guideDataList.Add(forthData);
        _guideDataList.Add(fifthData);
        _guideDataList.Add(sixthData);
        _guideDataList.Add(seventhData);
        _guideDataList.Add(eighthData);

        // guideNum (8 here) bounds both getGuideData and the end check in nextGuide.
        guideNum = _guideDataList.Count;
    }

    public GuideData getGuideData(int guideId)
    {
        // Ids are 1-based: id 1 returns the first step, while ids 0 or 9 fall outside and return
        // null.
        int realId = guideId - 1;
        if (realId < 0 || realId >= guideNum)
            return null;

        return _guideDataList[realId];
    }

    #region New Guide System

    public void InitGuide(int GuideId)
    {
    }

    public void finishGuide()
    {
        // 10000 is far above guideNum and is the same value nextGuide stores after the last step.
        Global.gPlayerData.guideStep = 10000;
    }

    public void pauseGuide()
    {
        PageMgr.ClosePage<UIGuide>();
    }

    public void nextGuide(bool isRefresh , bool isVisible , List<GameObject> objList = null)
    {
        if (!Global.gPlayerData.getIsGuide())
            return;

        // The step advances before the bound check, so from step 8 it becomes 9, which is greater
        // than 8 and ends the guide.
        Global.gPlayerData.guideStep += 1;

        if (Global.gPlayerData.guideStep > guideNum)
        {
            Global.gPlayerData.guideStep = 10000;
            PageMgr.ClosePage<UIGuide>();
            return;
        }
        // isVisible is not read here; only isRefresh decides whether the page is shown.
        if(isRefresh)
            PageMgr.ShowPage<UIGuide>(objList);
    }

    #endregion
}
