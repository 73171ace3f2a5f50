using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI root canvas, kept across scene loads, with one child layer per UIType in draw order.
/// Pages sit at UIRoot/&lt;UIType&gt;/&lt;prefab name&gt;(Clone).
/// </summary>
public static class UIRoot
{
    static Transform m_Root;

    static Transform Root
    {
        get
        {
            if (m_Root == null)
            {
                GameObject go = new GameObject("UIRoot");
                RectTransform rootRect = go.AddComponent<RectTransform>();
                rootRect.sizeDelta = new Vector2(Screen.width, Screen.height);
                rootRect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                Object.DontDestroyOnLoad(go);
                foreach (UIType type in System.Enum.GetValues(typeof(UIType)))
                {
                    RectTransform layer = new GameObject(type.ToString()).AddComponent<RectTransform>();
                    layer.SetParent(rootRect, false);
                    layer.anchorMin = Vector2.zero;
                    layer.anchorMax = Vector2.one;
                    layer.sizeDelta = Vector2.zero;
                    layer.anchoredPosition = Vector2.zero;
                }
                m_Root = rootRect;
            }
            return m_Root;
        }
    }

    public static Transform GetLayer(UIType type)
    {
        return Root.Find(type.ToString());
    }

    /// <summary>
    /// Shows a short-lived prompt on the top layer; it is destroyed after two seconds.
    /// </summary>
    public static void CreatePromptText(string prefabPath, string text)
    {
        GameObject prefab = PageMgr.LoadUI(prefabPath) as GameObject;
        GameObject go = Object.Instantiate(prefab, GetLayer(UIType.PopUp));
        Text txt = go.GetComponentInChildren<Text>();
        if (txt == null)
        {
            txt = go.GetComponent<Text>();
        }
        txt.text = text;
        Debug.Log("[Prompt] " + text);
        Object.Destroy(go, 2f);
    }
}
