/*
 * Moves a RectTransform to follow the pointer through the begin-drag, drag and end-drag events,
 * each handled by the same placement step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDragBase : IBeginDragHandler, IDragHandler, IEndDragHandler {
    protected RectTransform rectTrans;

    /// <summary>
    /// This constructor leaves rectTrans unset, so it must be assigned before any drag event
    /// arrives.
    /// </summary>
    public UIDragBase() {
    }

    public UIDragBase(GameObject go) {
        this.rectTrans = go.GetComponent<RectTransform>();
    }
    
    //开始拖动
    public virtual void OnBeginDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    //拖动中
    public virtual void OnDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    //结束拖动 
    public virtual void OnEndDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    private void SetDraggedPosition(PointerEventData eventData) {
        Vector3 globalPos;
        // The screen point is projected onto the rectangle's plane through the press camera; if
        // that fails, the position stays unchanged.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, eventData.position,
            eventData.pressEventCamera, out globalPos)) {
            rectTrans.position = globalPos;
        }
    }
}
