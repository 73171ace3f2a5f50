// Stand-in for DOTween's TweenerCore<T1, T2, TPlugOptions> (DG.Tweening.Core): the concrete
// tweener type that DOTween.To and the shortcuts return.
using System;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore(float duration, UnityEngine.Object target, Func<Action<float>> startup)
            : base(duration, target, startup)
        {
        }
    }
}
