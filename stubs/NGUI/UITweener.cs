// Stand-in for NGUI's UITweener: the base of the TweenColor/Position/Rotation/Scale/Transform
// components. While enabled it runs OnUpdate(factor) from 0 to 1 over duration seconds of game
// time, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mFactor;

    protected abstract void OnUpdate(float factor);

    protected void Update()
    {
        mFactor = duration > 0f ? Mathf.Min(1f, mFactor + Time.deltaTime / duration) : 1f;
        OnUpdate(mFactor);
        if (mFactor >= 1f)
        {
            enabled = false;
        }
    }

    // Starts again from the beginning, even after it has finished.
    public void Reset()
    {
        mFactor = 0f;
        OnUpdate(0f);
        enabled = true;
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }
}
