// Stand-in for DOTween's Tweener (DG.Tweening): a tween between two values.
using System;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener(float duration, UnityEngine.Object target, Func<Action<float>> startup)
            : base(duration, target, startup)
        {
        }
    }
}
