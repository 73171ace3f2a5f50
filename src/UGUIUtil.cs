using DG.Tweening;
using UnityEngine;

namespace UFrame.Util
{
    public static class UGUIUtil
    {
        /// <summary>
        /// Press feedback for a button: it grows to bigScale, shrinks to smallScale, then returns
        /// to its normal size, 0.1 s each.
        /// </summary>
        public static void BtnScaleAnim(GameObject go, float bigScale, float smallScale)
        {
            Transform t = go.transform;
            t.DOScale(Vector3.one * bigScale, 0.1f).OnComplete(() =>
                t.DOScale(Vector3.one * smallScale, 0.1f).OnComplete(() =>
                    t.DOScale(Vector3.one, 0.1f)));
        }
    }
}
