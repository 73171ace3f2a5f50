using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertical list: InitListData makes one row per entry from the "item" child (the row template,
/// kept hidden), named by index ("0", "1", ...) and stacked downwards under the list.
/// </summary>
public class VerticalScrollMove : MonoBehaviour
{
    private List<ItemCell> _cells = new List<ItemCell>();
    private int _curSelectedIndex = -1;

    public void InitListData<T>(int count) where T : ItemCell, new()
    {
        Transform template = transform.Find("item");
        float rowHeight = ((RectTransform)template).rect.height;
        // A list made again drops its old rows and selection first.
        _cells.ForEach(cell => Destroy(cell.gameObject));
        _cells.Clear();
        _curSelectedIndex = -1;
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(template.gameObject, transform);
            go.name = i.ToString();
            go.SetActive(true);
            go.transform.localPosition = template.localPosition - new Vector3(0, rowHeight * i, 0);
            T cell = new T();
            cell.Init(go);
            cell.updateItem(i);
            _cells.Add(cell);
        }
        template.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            _cells[i].updateItem(i);
        }
    }

    public void setSelect(ItemCell item)
    {
        _curSelectedIndex = _cells.IndexOf(item);
        for (int i = 0; i < _cells.Count; i++)
        {
            _cells[i].setSelect(i == _curSelectedIndex);
        }
    }

    public int getCurSelectedIndex()
    {
        return _curSelectedIndex;
    }
}
