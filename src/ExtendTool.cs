using UnityEngine;

public static class ExtendTool
{
    /// <summary>
    /// The component of type T on go, added first if go has none.
    /// </summary>
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }
}
