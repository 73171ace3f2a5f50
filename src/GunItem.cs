/*
 * Each slot keeps no unit of its own: it reads and writes curItemGunId[_index] in the player data,
 * where 0 means empty, and every change goes through SetGun, which also restarts the earning cycle
 * and redraws the slot. The constructor wires the slot's drag events and subscribes Update to the
 * shared per-frame UpdateEvent. A drag is accepted only if it starts on an unboxed unit and is
 * then forwarded to GunItemDrag. OnDragEndHit, called on the slot under the drop, tries a merge
 * first and then a swap.
 */
using Config;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One slot of the merge board. It shows the unit saved in curItemGunId[index], hands the slot's
/// drags to GunItemDrag, merges, swaps or empties on a drop, and pays the unit's earning once
/// per cycle.
/// </summary>
public class GunItem
{
    public GameObject gameObject;
    public GameObject GunIconGameObject;
    public Vector3 originLocalScale;
    /// <summary>
    /// Units dropped for free arrive in a box; a tap on the box opens it.
    /// </summary>
    public bool IsBOXState;

    private RectTransform rectTrans;
    private GunItemDrag _drag;
    private int _index;
    private Image _icon;
    private GameObject _box;
    private GameObject _showy;
    private Vector3 _centerPos;
    /// <summary>
    /// Seconds counted toward the next payout; SetGun zeroes it, so a placed, moved or merged unit
    /// starts a full cycle.
    /// </summary>
    private float _earnTime;
    /// <summary>
    /// Fixed at BeginDrag, so a gesture that starts on an empty or boxed slot ignores its Drag and
    /// EndDrag too.
    /// </summary>
    private bool _isDragging;

    public GunItem(Transform trans, GunItemDrag drag, int index)
    {
        gameObject = trans.gameObject;
        rectTrans = trans as RectTransform;
        _drag = drag;
        _index = index;
        _icon = trans.Find("icon").GetComponent<Image>();
        GunIconGameObject = _icon.gameObject;
        originLocalScale = GunIconGameObject.transform.localScale;
        _box = trans.Find("box").gameObject;
        _box.GetComponent<Button>().onClick.AddListener(OpenBox);
        _showy = trans.Find("showy").gameObject;

        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        AddTrigger(trigger, EventTriggerType.BeginDrag, OnBeginDrag);
        AddTrigger(trigger, EventTriggerType.Drag, OnDrag);
        AddTrigger(trigger, EventTriggerType.EndDrag, OnEndDrag);
        GameEvents.common.UpdateEvent += Update;

        // Refresh runs last so the slot shows whatever unit the saved data already holds.
        UpdateCenterPos();
        ChangeToShowy(false);
        Refresh();
    }

    public int GunId
    {
        get { return Global.gPlayerData.curItemGunId[_index]; }
    }

    public bool isCanCreate
    {
        get { return GunId == 0; }
    }

    public void CreateGuns(int gunId, CreateGunType createType)
    {
        // Only free drops arrive boxed; shop and one-key purchases show their unit at once.
        IsBOXState = createType == CreateGunType.FreeGuns || createType == CreateGunType.UFOFreeGuns;
        SetGun(gunId);
    }

    public void DestroyGun()
    {
        IsBOXState = false;
        SetGun(0);
    }

    public void upgradeGuns(int upLv)
    {
        // upLv is added to the id without a config check, e.g. id 4 with upLv 2 becomes 6.
        SetGun(GunId + upLv);
        CheckUnlock(GunId);
    }

    public void ChangeToShowy(bool isShowy)
    {
        _showy.SetActive(isShowy);
    }

    public void UpdateCenterPos()
    {
        _centerPos = rectTrans.localPosition;
    }

    /// <summary>
    /// World rects, because the guide lifts slots out of the board while it runs.
    /// </summary>
    public bool IsHitCurItemRectOverlaps(RectTransform rect)
    {
        // Centres closer than half the summed sizes on both axes, e.g. widths 100 and 100 overlap
        // at an x distance of 90 (180 < 200) but not at 110.
        Vector3 a = rectTrans.position;
        Vector3 b = rect.position;
        return Mathf.Abs(a.x - b.x) * 2 < rectTrans.rect.width + rect.rect.width
            && Mathf.Abs(a.y - b.y) * 2 < rectTrans.rect.height + rect.rect.height;
    }

    public int OnDragEndHit(GunItem dragItem)
    {
        if (OnDragEndHit_TryLevelUp(dragItem))
        {
            return 1;
        }
        // 1 means merged, 2 swapped or moved, 0 nothing changed.
        return OnDragEndHit_TrySwitchPos(dragItem) ? 2 : 0;
    }

    public bool OnDragEndHit_TryLevelUp(GunItem dragItem)
    {
        int nextId = GunId + 1;
        // A merge needs equal non-zero ids, neither slot boxed, and a next level present in
        // gunConfig.
        if (GunId == 0 || dragItem.GunId != GunId || IsBOXState || dragItem.IsBOXState
            || gunConfig.getInstace().getCell(nextId) == null)
        {
            return false;
        }
        dragItem.SetGun(0);
        SetGun(nextId);
        // The icon stays hidden until the level-up animation's callback runs Refresh.
        GunIconGameObject.SetActive(false);
        _drag.PlayLevelUpAni(this, nextId, rectTrans, (n) => Refresh());
        CheckUnlock(nextId);
        return true;
    }

    /// <summary>
    /// Swaps the two units, or moves the dragged one into this slot when it is empty.
    /// </summary>
    public bool OnDragEndHit_TrySwitchPos(GunItem dragItem)
    {
        if (IsBOXState || dragItem.IsBOXState)
        {
            return false;
        }
        // When this slot is empty, id is 0 and the dragged slot ends up empty, so a swap doubles
        // as a move.
        int id = GunId;
        SetGun(dragItem.GunId);
        dragItem.SetGun(id);
        return true;
    }

    /// <summary>
    /// The swap takes every drop between two unboxed slots, so nothing is left to destroy here.
    /// </summary>
    public bool OnDragEndHit_TryDestroy(GunItem dragItem)
    {
        return false;
    }

    private void SetGun(int gunId)
    {
        Global.gPlayerData.curItemGunId[_index] = gunId;
        _earnTime = 0;
        Refresh();
    }

    private void Refresh()
    {
        int gunId = GunId;
        _box.SetActive(IsBOXState);
        // The sprite is loaded only for a real unit; a boxed slot keeps its sprite but hides it.
        GunIconGameObject.SetActive(gunId > 0 && !IsBOXState);
        if (gunId > 0)
        {
            _icon.sprite = _drag.loadGunSprite(gunConfig.getInstace().getCell(gunId));
        }
    }

    private void OpenBox()
    {
        IsBOXState = false;
        Refresh();
    }

    private void CheckUnlock(int gunId)
    {
        // Only a new highest id raises the unlock event; merging into an already reached level is
        // silent.
        if (gunId > Global.gPlayerData.iMaxLockedGunId)
        {
            Global.gPlayerData.iMaxLockedGunId = gunId;
            GameEvents.uiEvent.unLockGuns(gunId);
        }
    }

    /// <summary>
    /// Pays the unit's earning every circletime seconds, raised by the Profit buffs and boosted
    /// like PowerUpMgr.getEarnings.
    /// </summary>
    private void Update(float deltaTime)
    {
        if (GunId <= 0)
        {
            return;
        }
        _earnTime += deltaTime;
        gunCell cell = gunConfig.getInstace().getCell(GunId);
        if (_earnTime < cell.circletime)
        {
            return;
        }
        // Subtracting keeps the overshoot, e.g. circletime 2 and 2.3 s counted pays once and
        // leaves 0.3; a frame pays at most once.
        _earnTime -= cell.circletime;
        // 2 is the Profit token type; a total buff of 0.5 multiplies the earning by 1.5.
        MoneyData money = PowerUpMgr.getGunEarings(GunId) * (1f + Global.gPlayerData.GetTotalBuffValue(2));
        // The boosts add up: 2, 5, or 7 when both run; 0 leaves the money unchanged.
        int speedMultiple = (Global.gPlayerData.isSpeedUpTime ? 2 : 0) + (Global.gPlayerData.isSpeedUpTime5 ? 5 : 0);
        if (speedMultiple > 0)
        {
            money *= speedMultiple;
        }
        Global.gPlayerData.ChangeMoney2(money);
        GameEvents.uiEvent.PlayEarningsTextUp(money.getShowLabel(), _centerPos);
    }

    private void AddTrigger(EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> cb)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(cb);
        trigger.triggers.Add(entry);
    }

    private void OnBeginDrag(BaseEventData data)
    {
        _isDragging = GunId > 0 && !IsBOXState;
        if (_isDragging)
        {
            _drag.OnBeginDrag(this, GunIconGameObject.transform.position);
        }
    }

    private void OnDrag(BaseEventData data)
    {
        if (_isDragging)
        {
            _drag.OnDrag(this, data as PointerEventData);
        }
    }

    private void OnEndDrag(BaseEventData data)
    {
        if (_isDragging)
        {
            _isDragging = false;
            _drag.OnEndDrag(this, data as PointerEventData);
        }
    }
}
