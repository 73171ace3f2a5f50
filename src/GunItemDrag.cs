/*
 * Handles drag-and-drop of gun items on the merge board. The constructor takes the board's drag
 * image and makes two hidden copies for the merge animation. It also keeps the shared list of gun
 * items, a lookup from GameObject to GunItem, and a callback for the drop result. A drag goes
 * OnBeginDrag, which shows the image and highlights matching guns, then OnDrag, which follows the
 * pointer and reports dustbin hovering, then OnEndDrag. OnEndDrag opens the delete dialog or
 * resolves overlaps into level up, swap or destroy, passing 1, 2 or 3 to the callback.
 * PlayLevelUpAni tweens the two copies apart and back.
 */
using Config;
using DG.Tweening;
using Logger;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static MergeGunMgr;

public class GunItemDrag
{
    /// <summary>
    /// Static, and replaced by every new instance, so it holds the three images of the most
    /// recently constructed GunItemDrag.
    /// </summary>
    public static List<GameObject> AllListGame;

    public GunItemDrag(RectTransform trans,GetGunItemByGameObject funs,DragEndCallBack dragendcb, List<GunItem> _list)
    {
        this.rectTrans = trans;
        this.gameObject = trans.gameObject;
        this._img = this.gameObject.GetComponent<Image>();

        // Two copies of the drag image under the same parent, with the same scale and no rotation.
        // PlayLevelUpAni uses them and moves them under the target's parent.
        GameObject clone = GameObject.Instantiate<GameObject>(trans.gameObject);
        clone.transform.parent = trans.parent;
        clone.transform.localScale = _img.transform.localScale;
        clone.transform.rotation = Quaternion.identity;
        this._img2 = clone.GetComponent<Image>();

        clone = GameObject.Instantiate<GameObject>(trans.gameObject);
        clone.transform.parent = trans.parent;
        clone.transform.localScale = _img.transform.localScale;
        clone.transform.rotation = Quaternion.identity;
        this._img3 = clone.GetComponent<Image>();

        this.gunallItem = _list;

        this._getItemFuns = funs;
        this._cb = dragendcb;
        // The drag image stays hidden until OnBeginDrag shows it and OnEndDrag hides it again.
        this.gameObject.SetActive(false);

        AllListGame = new List<GameObject>()
        {
            this._img.gameObject,
            this._img2.gameObject,
            this._img3.gameObject
        };
    }

    public Sprite loadGunSprite(gunCell cell)
    {
        // Finds the config key whose cell equals this cell and formats it into "UIAtlas/man/"
        // padded to two digits. For example, key "7" gives "UIAtlas/man/07". int.Parse throws if
        // the key is not a whole number.
        string key = CSUtils.getFirstIdWithValue<string, gunCell>(gunConfig.getInstace().AllData, cell);

        return Game.ResourceMgr.LoadSprite(String.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(key)));
    }

    public void OnBeginDrag(GunItem curDragItem,Vector3 pos)
    {
        this._img.gameObject.SetActive(true);
        this._img.rectTransform.position = pos;
        this._img.sprite = loadGunSprite(gunConfig.getInstace().getCell(curDragItem.GunId));
        GameEvents.uiEvent.BeginDragGun();

        int gunId = curDragItem.GunId;
        // Highlights every other gun with the same GunId that is not in box state. These are the
        // guns the drop could level up. OnEndDrag turns the highlight off again.
        for (int i = 0; i < this.gunallItem.Count; i++)
        {
            // 查询可升级对象
            if (this.gunallItem[i] != curDragItem && this.gunallItem[i].GunId == gunId && !this.gunallItem[i].IsBOXState)
            {
                this.gunallItem[i].ChangeToShowy(true);
            }
        }
    }

    public void OnDrag(GunItem curDragItem, PointerEventData eventData)
    {
        this.SetDraggedPosition(eventData);
        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, list);
        // The dustbin state is reported only when the raycast hits something. A pointer over
        // nothing leaves the last reported state unchanged.
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].gameObject.tag.Equals("Dustbin"))
                {
                    GameEvents.uiEvent.DragOnDustbin(true);
                    return;
                }
            }
            GameEvents.uiEvent.DragOnDustbin(false);
        }
    }

    /// <summary>
    /// Like OnEndDrag, but it always runs the dustbin check. Only the first overlapping item
    /// handles the drop, and the state from its OnDragEndHit goes straight to the callback.
    /// </summary>
    public void OnEndDrag_old(GunItem curDragItem, PointerEventData eventData)
    {
        if (curDragItem.GunId == 0)
        {
            Debug.LogError("curDragItem.GunId == 0");
        }
        this.SetDraggedPosition(eventData);
        this.gameObject.SetActive(false);

        EventSystem.current.RaycastAll(eventData, this.results);
        if (this.results.Count > 0)
        {
            // Highlights are cleared here only when the raycast hit something. The overlap loop
            // below clears them on every other path.
            for (int i = 0; i < this.gunallItem.Count; i++)
            {
                this.gunallItem[i].ChangeToShowy(false);
            }
            // 查询垃圾桶
            bool dustbin = false;
            for (int i = 0; i < this.results.Count; i++)
            {
                if (this.results[i].gameObject.CompareTag("Dustbin"))
                {
                    LogWarp.Log("Dustbin");
                    GameEvents.uiEvent.DragOnDustbin(false);
                    PageMgr.ShowPage<UIDelectGun>();
                    UIDelectGun page = (PageMgr.allPages["UIDelectGun"] as UIDelectGun);
                    if (page != null)
                    {
                        page.InitUI(curDragItem);
                    }
                    dustbin = true;
                    break;
                }
            }
            if (dustbin)
            {
                return;
            }
        }

        // 查询第几个矩形跟当前矩形重叠
        var pos = this._img.rectTransform.anchoredPosition;
        var isFind = false;
        for (int i = 0; i < this.gunallItem.Count; i++)
        {
            // isFind stops later overlaps from handling the drop. The loop still continues so that
            // every item's highlight is cleared.
            if (!isFind && curDragItem != this.gunallItem[i] && !this.gunallItem[i].IsBOXState && this.gunallItem[i].IsHitCurItemRectOverlaps(this._img.rectTransform))
            {
                var gunitem = this._getItemFuns(this.gunallItem[i].gameObject);
                var state = gunitem.OnDragEndHit(curDragItem);
                this._cb(state);
                GameEvents.uiEvent.EndDragGun();
                isFind = true;
            }
            
            this.gunallItem[i].ChangeToShowy(false);
        }
        if (isFind)
        {
            return;
        }
        GameEvents.uiEvent.EndDragGun();
    }

    /// <summary>
    /// A reused buffer that is cleared at the start of each overlap pass in OnEndDrag.
    /// </summary>
    private List<GunItem> OverlapsItems = new List<GunItem>();

    public void OnEndDrag(GunItem curDragItem, PointerEventData eventData)
    {
        if (curDragItem.GunId == 0)
        {
            Debug.LogError("curDragItem.GunId == 0");
        }
        this.SetDraggedPosition(eventData);
        this.gameObject.SetActive(false);

        // 新手引导中不加入垃圾桶的拖拽判断(如回收有物品)
        if (!UIGuide.isOnShow)
        {
            // The results field is reused across drags, and RaycastAll fills it with the UI
            // objects under the pointer.
            EventSystem.current.RaycastAll(eventData, this.results);
            if (this.results.Count > 0)
            {
                // Highlights are cleared before the dustbin check, so they are off even when the
                // dustbin branch returns early.
                for (int i = 0; i < this.gunallItem.Count; i++)
                {
                    this.gunallItem[i].ChangeToShowy(false);
                }
                // 查询垃圾桶
                bool dustbin = false;
                for (int i = 0; i < this.results.Count; i++)
                {
                    if (this.results[i].gameObject.CompareTag("Dustbin"))
                    {
                        LogWarp.Log("Dustbin");
                        GameEvents.uiEvent.DragOnDustbin(false);
                        PageMgr.ShowPage<UIDelectGun>();
                        // The page is fetched by name after ShowPage and filled with the dragged
                        // gun. The gun is removed only if the player confirms in that dialog.
                        UIDelectGun page = (PageMgr.allPages["UIDelectGun"] as UIDelectGun);
                        if (page != null)
                        {
                            page.InitUI(curDragItem);
                        }
                        dustbin = true;
                        break;
                    }
                }
                if (dustbin)
                {
                    return;
                }
            }
        }
 
        var pos = this._img.rectTransform.anchoredPosition;
        OverlapsItems.Clear();
        // 查询几个矩形跟当前矩形重叠
        for (int i = 0; i < this.gunallItem.Count; i++)
        {
            this.gunallItem[i].ChangeToShowy(false);
            if (curDragItem != this.gunallItem[i] && !this.gunallItem[i].IsBOXState && this.gunallItem[i].IsHitCurItemRectOverlaps(this._img.rectTransform))
            {
                Debug.Log(i + " " + this._img.name);
                var gunitem = this._getItemFuns(this.gunallItem[i].gameObject);
                OverlapsItems.Add(gunitem);
            }
        }

        // A drop over no other gun changes nothing; only the end-drag event fires.
        if (OverlapsItems.Count <= 0)
        {
            GameEvents.uiEvent.EndDragGun();
            return;
        }

        bool succ = false;
        // 不同守卫的优先级需要排序(目前没有不同守卫的情况，不用排序)
        for (int i = 0; i < OverlapsItems.Count; i++)
        {
            succ = OverlapsItems[i].OnDragEndHit_TryLevelUp(curDragItem);
            if (succ)
            {
                this._cb(1);
                GameEvents.uiEvent.EndDragGun();
                return;
            }
        }

        // 启动引导出战枪时不换位
        if (!UIGuide.isOnShow && !succ)
        {
            if (OverlapsItems[0].OnDragEndHit_TrySwitchPos(curDragItem))
            {
                this._cb(2);
            }
            else if (OverlapsItems[0].OnDragEndHit_TryDestroy(curDragItem))// 这一步以内会销毁重叠的枪
            {
                this._cb(3);
            }
        }
        GameEvents.uiEvent.EndDragGun();

    }


    private void SetDraggedPosition(PointerEventData eventData)
    {
        Vector3 position;
        // Projects the pointer's screen point onto the plane of the drag image using the press
        // camera. If the point cannot be projected, the image keeps its previous position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, eventData.position, eventData.pressEventCamera, out position))
        {
            rectTrans.position = position;
        }
    }

    /// <summary>
    /// Puts both copies under the target's parent, 30 units below the target, showing the sprite
    /// for gunid. tweenNumber rises from 0 to 150 in 0.12 s with OutSine. At the peak, the compose
    /// effect plays on item, then the value falls back to 0 in 0.12 s with InSine. Finally
    /// CombinationGun fires, the copies are hidden and cb(1) runs, about 0.24 s after the call.
    /// </summary>
    public void PlayLevelUpAni(GunItem item, int gunid, RectTransform pos, Action<int> cb)
    {
        SoundMgr.Inst.PlaySound("merge_gun");
        gunCell cell = gunConfig.getInstace().getCell(gunid);
        orgTarPos.x = pos.localPosition.x;
        orgTarPos.y = pos.localPosition.y - 30;
        _img2.transform.SetParent(pos.parent);
        _img3.transform.SetParent(pos.parent);
        _img2.rectTransform.localPosition = orgTarPos;
        _img2.rectTransform.localEulerAngles = Vector3.up;
        // overrideSprite changes what the copies display without replacing their sprite field.
        this._img2.overrideSprite = loadGunSprite(cell);
        _img3.rectTransform.localPosition = orgTarPos;
        _img3.rectTransform.localEulerAngles = Vector3.up;
        this._img3.overrideSprite = loadGunSprite(cell);
        this._img2.gameObject.SetActive(true);
        this._img3.gameObject.SetActive(true);

        tweenNumber = 0f;
        tweenOut = DOTween.To(() => tweenNumber, x => tweenNumber = x, 150,0.12f);
        tweenOut.SetEase(Ease.OutSine);
        tweenOut.OnUpdate(() => {
            TweenUpdateCallback();
        });
        tweenOut.OnComplete(() => {

            Game.PlayEffect.PlayGameEffect(ObjType.gun_compose,new Vector3(0,50,0), Vector3.forward, item.gameObject, 2, null);

            // The value is set to 150 so the return tween starts from the full spread.
            tweenNumber = 150;
            tweenIn = DOTween.To(() => tweenNumber, x => tweenNumber = x, 0, 0.12f);
            tweenIn.SetEase(Ease.InSine);
            tweenIn.OnUpdate(() => {
                TweenUpdateCallback();
            });
            tweenIn.OnComplete(() => {
                
                GameEvents.uiEvent.CombinationGun();
                this._img2.gameObject.SetActive(false);
                this._img3.gameObject.SetActive(false);
                cb(1);
            });
        });
    }

    DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> tweenOut;
    DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> tweenIn;

    private float tweenNumber;
    private Vector2 orgTarPos = Vector2.zero;

    /// <summary>
    /// Mirrors the two copies around orgTarPos by tweenNumber. For example, with a target x of 100
    /// and tweenNumber 150, _img2 sits at x -50 and _img3 at x 250.
    /// </summary>
    private void TweenUpdateCallback()
    {
        var pos = orgTarPos;
        pos.x -= tweenNumber;
        _img2.rectTransform.localPosition = pos;
        pos.x += tweenNumber * 2;
        _img3.rectTransform.localPosition = pos;
    }

    private readonly float IntervalTime = 3f;

    private GameObject gameObject;
    private Image _img;
    private Image _img2;
    private Image _img3;

    private RectTransform rectTrans;
    private MergeGunMgr.GetGunItemByGameObject _getItemFuns;
    private MergeGunMgr.DragEndCallBack _cb;
    private List<GunItem> gunallItem;

    /// <summary>
    /// Filled by RaycastAll in the end-drag methods and reused between drags.
    /// </summary>
    private List<RaycastResult> results = new List<RaycastResult>();
}
