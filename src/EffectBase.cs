/*
 * Wraps a GameObject together with the ParticleSystems active among its children at construction,
 * so the effect can be restarted, stopped and copied.
 */
using UnityEngine;

public class EffectBase {
    public GameObject gameObject {
        get { return obj; }
    }

    private GameObject obj = null;
    private ParticleSystem[] AllParInChildren;
    private int MaxN = 0;

    public EffectBase(GameObject go) {
        obj = go;
        // Passing false leaves out particle systems on inactive children, and this list is never
        // refreshed afterwards.
        AllParInChildren = go.GetComponentsInChildren<ParticleSystem>(false);
        MaxN = AllParInChildren.Length;
    }

    ////激活
    public void Active() {
        // An inactive object is only activated; its cached particles are replayed only when it was
        // already active.
        if (!obj.activeSelf) {
            obj.SetActive(true);
        }
        else {
            for (int i = 0; i < MaxN; i++) {
                AllParInChildren[i].Play();
            }
        }
    }

    //// 停止
    public void Disable() {
        for (int i = 0; i < MaxN; i++) {
            AllParInChildren[i].Clear();
            AllParInChildren[i].Stop();
        }
    }

    /// <summary>
    /// 复制一个自身
    /// </summary>
    /// <returns></returns>
    public EffectBase Clone() {
        return new EffectBase(GameObject.Instantiate(gameObject));
    }
}
