/*
 * Points PageMgr's synchronous UI load delegate at Resources.Load, only on the first call.
 */
using UnityEngine;

/// <summary>
/// 绑定mPageMgr的Delegate
/// </summary>
public class UIBind : MonoBehaviour {
    static bool isBind;

    public static void Bind() {
        if (!isBind) {
            isBind = true;
            PageMgr.delegateSyncLoadUI = Resources.Load;
        }
    }
}
