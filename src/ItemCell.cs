using UnityEngine;

/// <summary>
/// One row of a VerticalScrollMove list: Init binds the row's object, updateItem fills it for a
/// list index.
/// </summary>
public class ItemCell
{
    protected GameObject _go;
    protected bool selected;

    public GameObject gameObject
    {
        get { return _go; }
    }

    public Transform transform
    {
        get { return _go.transform; }
    }

    public virtual void Init(GameObject go)
    {
        _go = go;
    }

    public virtual void updateItem(int index)
    {
    }

    public virtual void setSelect(bool selected)
    {
        this.selected = selected;
    }
}
