/*
 * Lays out a grid of gun slots under a parent UI node, spawns guns into free slots picked at
 * random, and drives the merge tutorial from what the slots hold. InitItem must run first: it
 * builds the GunItemDrag handler that every slot is constructed with, creates the slots, and
 * registers CreateItem as the GameEvents CreateGun handler. Drag results come back through
 * onDragEndCallBack, which refreshes the earnings text and then either advances guide steps 4, 6
 * and 7 or spawns pending UFO free guns through that same CreateGun event. IsHaveSameGunIdItem and
 * GetMinGunItem pick the objects the guide points at, both for checkGuideStep and for a timer set
 * after each spawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MergeGunMgr : MonoBehaviour
{

    //偶数行
    private int MaxCol = GameDefine.Merge_MaxCol;
    //奇数行
    private int MaxRow = GameDefine.Merge_MaxRow;
    /// <summary>
    /// Bounds the scans in GetGunItem and RandIndexCreateItem; InitItem sets it from the level
    /// config, then CreateGunItemGrid overwrites it with MaxCol * MaxRow.
    /// </summary>
    private int CurGunItemCount = 4;     
    /// <summary>
    /// Slots in layout order; each slot's place in this list equals the index its GunItem was built
    /// with.
    /// </summary>
    private List<GunItem> _GunItemList;
   
    /// <summary>
    /// Drag handler shared by every GunItem; it is given this list, GetGunItem for hit lookup and
    /// onDragEndCallBack for results.
    /// </summary>
    private GunItemDrag _itemDrag;
   
    public GunItemDrag ItemDrag
    {
        get { return _itemDrag; }
    }
    /// <summary>
    /// Returns the live slot list itself, so changes made through it affect this manager.
    /// </summary>
    public List<GunItem> _curItemList
    {
        get { return _GunItemList; }
    }
    private Transform gunNodeTrans;  
    //间距偏移
    private float TopOffset = 80f;
    /// <summary>
    /// Gun id for UFO free drops; -1 means PowerUpMgr.GetFreeDropGunLevel decides, and it goes back
    /// to -1 once the last free gun is placed.
    /// </summary>
    public int delayCreateGunId = -1;
    #region 点击

    //取得当前点的item  
    public delegate GunItem GetGunItemByGameObject(GameObject go);
    /// <summary>
    /// Maps a dragged or clicked object to its slot by matching either the slot root or its icon;
    /// if several match the last one wins, and null means the object is no slot.
    /// </summary>
    private GunItem GetGunItem(GameObject go)
    {
        GunItem item = null;
        for (int i = 0; i < CurGunItemCount; i++)
        {
            if (_GunItemList[i].gameObject == go || _GunItemList[i].GunIconGameObject == go)
            {
                item = _GunItemList[i];
            }
        }
        return item;
    }
    /// <summary>
    /// No range check: i must be below the list count or the list indexer throws.
    /// </summary>
    public GameObject GetGunItemObjByIndex(int i)
    {
        return _GunItemList[i].gameObject;
    }

    //返回等级最低的GunItem
    public GunItem GetMinGunItem()
    {
        // Slots with GunId 0 or less count as empty; the strict comparison keeps the earliest slot
        // on ties, boxed slots are not excluded, and null comes back when every slot is empty.
        GunItem returnItem = null;
        GunItem tmpItem;
        for (int i = 0; i < _GunItemList.Count; i++)
        {
            tmpItem = _GunItemList[i];
            if (tmpItem.GunId > 0)
            {
                if (returnItem == null)
                {
                    returnItem = tmpItem;
                }
                else if (returnItem.GunId > tmpItem.GunId)
                {
                    returnItem = tmpItem;
                }
            }
        }
        return returnItem;
    }

    #endregion
    /// <summary>
    /// Signature of the drag-end callback; onDragEndCallBack treats 1 as a data change.
    /// </summary>
    public delegate void DragEndCallBack(int n);

    // 初始化位置
    public void InitItem(Transform trans)
    {
        // 记录父级
        gunNodeTrans = trans;
        // 实例化格子数量
        CurGunItemCount = Config.UserLevelDataConfig.getInstace().getCell(Global.gPlayerData.iPlayerLv).max_plane;
        // 初始化数组空间
        _GunItemList = new List<GunItem>(CurGunItemCount);
        // 记录拖拽
        _itemDrag = new GunItemDrag(trans.Find("DragIcon") as RectTransform, GetGunItem, onDragEndCallBack, _GunItemList);
        // 生成所有格子
        CreateGunItemGrid();

        // Routes every CreateGun request to CreateItem; onDragEndCallBack spawns UFO guns through
        // this event, so it relies on this registration.
        GameEvents.uiEvent.CreateGun = new Action<int, CreateGunType, Action<GunItem>>(CreateItem);

        // 刷新数值显示
        GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(_GunItemList));

        //一开始主动发送解锁赚钱状态刷新（这个方法和收益状况无关，但是逻辑点设置在此方法里）
        GameEvents.uiEvent.GetAllGunEarnings(PowerUpMgr.getEarningMoneyData());
    }
    /// <summary>
    /// Shows the guide for the current step: step 3 the first two slots plus the drag images, steps
    /// 4, 6 and 7 a mergeable pair plus the drag images, step 5 the buy button, step 8 the start
    /// button. Step 3 needs at least two slots.
    /// </summary>
    public void checkGuideStep()
    {
        if(Global.gPlayerData.getIsGuideSetp(3))
        {
            List<GameObject> mainList = new List<GameObject>();
            mainList.Add(_GunItemList[0].gameObject);
            mainList.Add(_GunItemList[1].gameObject);
            // otherList is the same object as mainList, so the drag images are appended after the
            // two slots in the one list given to nextGuide.
            List<GameObject> otherList = mainList;
            otherList.AddRange( GunItemDrag.AllListGame);
            GuideMgr.Inst.nextGuide(true, true,otherList);
        }
        else if(Global.gPlayerData.getIsGuideSetp(4) || Global.gPlayerData.getIsGuideSetp(6) || Global.gPlayerData.getIsGuideSetp(7))
        {
            // IsHaveSameGunIdItem returns null when no mergeable pair exists; the guide then shows
            // the drag images alone.
            List<GameObject> otherList = IsHaveSameGunIdItem() ?? new List<GameObject>();
            otherList.AddRange(GunItemDrag.AllListGame);
            PageMgr.ShowPage<UIGuide>(otherList);
        }
        else if (Global.gPlayerData.getIsGuideSetp(5))
        {
            List<GameObject> otherList = new List<GameObject>();
            otherList.Add(UIMainMenu.BuyBtn.gameObject);
            PageMgr.ShowPage<UIGuide>(otherList);
        }
        else if(Global.gPlayerData.getIsGuideSetp(8))
        {
            List<GameObject> otherList = new List<GameObject>();
            otherList.Add(UIMainMenu.startGameBtn.gameObject);
            PageMgr.ShowPage<UIGuide>(otherList);
        }
    }

    //得到金币
    public string getEarnings()
    {
        return PowerUpMgr.getEarnings(_GunItemList);
    }

    //生成格子
    public void CreateGunItemGrid()
    {
        // Replaces the config-based count from InitItem, so MaxCol * MaxRow decides how many slots
        // exist and how far the other scans go.
        CurGunItemCount = MaxCol * MaxRow;
        //本身的宽高
        RectTransform root = gunNodeTrans as RectTransform;
        //每个格子大小不一样  只需要实例化出换行的 直接调整位置
        //找个较大的 计算 X方向的间距值
        GameObject itemGridPrefab = Resources.Load("UIPrefab/MergeItem", typeof(GameObject)) as GameObject;
        RectTransform itemGridRect = itemGridPrefab.GetComponent<RectTransform>();
        //总的X方向可用宽度   
        float XValue = root.rect.width;
        //总的Y方向可用高度  暂时不需要
        float YValue = root.rect.height;
        //X方向数量
        //列数 排除第一个单位之外的  剩余数量
        int column = MaxCol;
        int row = MaxRow;
        // Gap between items: the width left after MaxCol prefab widths, split into column + 1
        // gaps, plus 15. A 1000-wide node, 200-wide prefab and 3 columns give (1000 - 600) / 4 +
        // 15 = 115.
        float offsetX = (XValue - itemGridRect.rect.width * column) / (column + 1) + 15;
        // Each row sits 220 units below the previous one, the first at TopOffset.
        float offsetY = -220f;

        //每行几个
        int ColRow = 2;
        //需要调整几层  前面层数每排两个 后面有几个实例化出几个  总数不能超过CurGunItemCount
        if(CurGunItemCount / (float)ColRow > MaxRow)
        {
            // Since the count is MaxCol * MaxRow, this fires whenever MaxCol is above 2: for
            // MaxCol 3 and MaxRow 4, 12 / 2 = 6 exceeds 4, so ColRow = ceil(12 / 4) = 3 items per
            // row.
            ColRow = Mathf.CeilToInt(CurGunItemCount/(float)MaxRow);
        }
        Vector2 nPos = Vector2.zero;
        int itemIndex = 0;

        int remainCount = CurGunItemCount;
        for (int i = 0; i < row; i++)  //列数
        {
            //计算本排有几个
            int countInRow = remainCount > ColRow ? ColRow : remainCount;
            // Once fewer than ColRow items remain, remainCount stays as it is instead of going
            // negative; the early return below stops placement at the slot count.
            remainCount = remainCount - ColRow < 0 ? remainCount : remainCount - ColRow;
            // The scale only enters the row width used for centring; the items themselves are not
            // scaled here.
            float scal = 1.5f;
            switch (countInRow)
            {
                case 1:
                    scal = 2f;
                    break;
                case 2:
                    scal = 1.5f;
                    break;
                case 3:
                    scal = 1.3f;
                    break;
                case 4:
                    scal = 1.25f;
                    break;
                case 5:
                    scal = 1.2f;
                    break;
            }
            // With 3 items, prefab width 200, offsetX 115 and scale 1.3: XW = 780 + 460 = 1240, so
            // x starts at -620 and items land at -305, 10 and 325, each step adding offsetX plus
            // the prefab width.
            float XW = itemGridRect.rect.width * scal * countInRow + offsetX * (countInRow + 1);  //本行各个单位的宽度
            nPos.x = -(XW / 2f);
            nPos.y = TopOffset + i * offsetY;
            // Runs ColRow times even in a short row; itemIndex counts from 1.
            for (int j = 0; j < ColRow; j++)  //行树
            {
                itemIndex++;
                if (itemIndex > CurGunItemCount)
                {
                    // Leaves the whole method, not just this row, once every slot is placed.
                    return;
                }
                nPos.x += offsetX + itemGridRect.rect.width;
                // Existing slots are only moved and their centre recomputed, so rerunning this
                // method relays the grid without duplicating objects.
                if (_GunItemList.Count >= itemIndex)
                {
                    (_GunItemList[itemIndex - 1].gameObject.transform as RectTransform).anchoredPosition = nPos;
                    _GunItemList[itemIndex - 1].UpdateCenterPos();
                }
                else
                {
                    
                    GameObject itemIns = GameObject.Instantiate(itemGridPrefab, gunNodeTrans);
                    
                    itemIns.name = "gunItem" + (itemIndex - 1);
                    // Makes the new slot the node's first child, so it draws behind the node's
                    // other children.
                    itemIns.transform.SetSiblingIndex(0);
                    (itemIns.transform as RectTransform).anchoredPosition = nPos;
                    //创建格子实例 插入 List
                    GunItem item = new GunItem(itemIns.transform, _itemDrag, itemIndex - 1);
                    _GunItemList.Add(item);
                }
            }
        }
    }

    public void DestroyItem()
    {
    }

    //生成单位
    public void CreateItem(int gunid, CreateGunType createtype, Action<GunItem> cb)
    {
        // Handler for the CreateGun event; placement is random.
        RandIndexCreateItem(gunid, createtype,cb);
    }
    //位置随机
    private void RandIndexCreateItem(int gunid, CreateGunType createtype, Action<GunItem> cb)
    {
        // Gathers every slot that can take a gun; Random.Range with an exclusive upper bound then
        // picks one evenly. With slots 1, 4 and 6 free, n = 3 and a roll of 2 picks slot 6.
        List<int> indexList = new List<int>();
        int n = 0;
        for (int i = 0; i < CurGunItemCount; i++)
        {
            if (_GunItemList[i].isCanCreate)
            {
                n++;
                indexList.Add(i);
            }
        }
        if (n > 0)
        {
            n= UnityEngine.Random.Range(0, n);
            GunItem item = this._GunItemList[indexList[n]];
            item.CreateGuns(gunid, createtype);
            // 回调
            indexList.Clear();
            // The callback runs at once, before the timer and earnings refresh; it gets null when
            // no slot is free, so callers must handle that.
            cb(item);
            // Three seconds later, checks whether the merge guide should point at something.
            TimerMgr.Instance.AddTimer("Guide_MergeGun", 3.0f, Guide_MergeGun);
            GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(_GunItemList));
        }
        else
        {
            cb(null);
        }
    }

    /// <summary>
    /// Counts guns from saved player data, not from the slot objects: each positive id is one gun.
    /// </summary>
    public int GetCurrentGunCount()
    {
        List<int> guns = Global.gPlayerData.curItemGunId;
        int num = 0;
        for (int i = 0, len = guns.Count; i < len; ++i)
        {
            if (guns[i] > 0) ++num;
        }
        
        return num;
    }


    /// <summary>
    /// From guide step 8 on: with a mergeable pair and the highest unlocked gun id below 7, points
    /// from one gun of the pair to the other; with no pair and a full grid, points from the lowest
    /// gun to the trash button, offset 100 downward.
    /// </summary>
    private void Guide_MergeGun()
    {
        // 引导中  检测是否有可以合并的格子，进行提示
       
        if(Global.gPlayerData.guideStep>=8)
        {
            List<GameObject> list = IsHaveSameGunIdItem();
            if (list == null)
            {
                if(GetCurrentGunCount()== GameDefine.Merge_Total_Num)
                {
                    GunItem item =GetMinGunItem();
                    if(item!=null)
                    {
                        GameEvents.uiEvent.BeignMainGuide(item.gameObject, UIMainMenu.TrashBtn,new Vector2(0,0), new Vector2(0, -100));
                    }
                }
            }
            else
            {
                if(Global.gPlayerData.iMaxLockedGunId< 7)
                {
                    GameEvents.uiEvent.BeignMainGuide(list[0], list[1], new Vector2(0, 0), new Vector2(0,0));
                }
            }

        }
    }

    /// <summary>
    /// Guide steps 4, 6 and 7 come first: while one is active, no UFO free gun is spawned on that
    /// drag.
    /// </summary>
    private void onDragEndCallBack(int state)
    {
        // 拖拽修改数据之后做的操作
      
        // 如果修改 那么就重新计算加成
        if (state == 1)
        {
           
            // 刷新当前面板显示

            GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(_GunItemList));
            if(Global.gPlayerData.getIsGuideSetp(4))
            {
                if (UIGuide.isOnShow)
                {
                    PageMgr.ClosePage<UIGuide>();
                }
              
                List<GameObject> mainList = new List<GameObject>();
                mainList.Add(UIMainMenu.BuyBtn.gameObject);
                GuideMgr.Inst.nextGuide(true, true, mainList);
                
                ThirdPartEventTool.TD_NormalEvent( ThirdPartEventType.guide_step4);


            }
            else if (Global.gPlayerData.getIsGuideSetp(6))
            {
                if (UIGuide.isOnShow)
                {
                    PageMgr.ClosePage<UIGuide>();
                }
                List<GameObject> mainList = IsHaveSameGunIdItem() ?? new List<GameObject>();
                mainList.AddRange(GunItemDrag.AllListGame);
                GuideMgr.Inst.nextGuide(true, true, mainList);

                ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step6);
            }
            else if(Global.gPlayerData.getIsGuideSetp(7))
            {

                if (UIGuide.isOnShow)
                {
                    PageMgr.ClosePage<UIGuide>();
                }
                List<GameObject> mainList = new List<GameObject>();
                mainList.Add(UIMainMenu.startGameBtn.gameObject);
                GuideMgr.Inst.nextGuide(true, true, mainList);
                ThirdPartEventTool.TD_NormalEvent( ThirdPartEventType.guide_step7);
            }
            else if(Global.gPlayerData.iUFOFreeGuns>0)
            {
                int gunid = PowerUpMgr.GetFreeDropGunLevel();
                if(delayCreateGunId!=-1)
                {
                    gunid = delayCreateGunId;
                }
                // If no slot is free, item is null and the free-gun count stays, so the spawn is
                // retried on a later drag with state 1; each success uses one free gun.
                GameEvents.uiEvent.CreateGun(gunid, CreateGunType.UFOFreeGuns,(GunItem item)=> {
                    if(item!=null)
                    {
                        Global.gPlayerData.iUFOFreeGuns--;
                        if(Global.gPlayerData.iUFOFreeGuns==0)
                        {
                            //清除UFO扔下来的枪
                            delayCreateGunId = -1;
                        }
                    }
                });
            }
        }
    }

    //是否有相同枪可以合并
    public List<GameObject> IsHaveSameGunIdItem()
    {

        // Returns the first pair i < j sharing a positive GunId with neither slot in box state, as
        // a new two-item list [i, j]; null when there is no such pair.
        for (int i = 0; i < _GunItemList.Count; i++)
        {

            if (_GunItemList[i].GunId > 0 && !_GunItemList[i].IsBOXState)
            {
                for (int j = (i + 1); j < _GunItemList.Count; j++)
                {
                    if (!_GunItemList[j].IsBOXState && _GunItemList[j].GunId == _GunItemList[i].GunId)
                    {
                        List<GameObject> otherList = new List<GameObject>();
                        otherList.Add(_GunItemList[i].gameObject);
                        otherList.Add(_GunItemList[j].gameObject);
                        return otherList;
                    }
                }
            }
        }
        return null;
    }

    
}
