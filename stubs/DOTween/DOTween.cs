// Stand-in for DOTween's DOTween class (DG.Tweening): creates tweens and hands them to the runner.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each To overload builds a tweener that reads the getter once when it starts, then sets start
    /// plus (end minus start) times the progress, and registers it with DOTweenRunner.
    /// </summary>
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Lerp<float, FloatOptions>(getter, setter, duration, (start, t) => start + (endValue - start) * t);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Lerp<Vector2, VectorOptions>(getter, setter, duration, (start, t) => start + (endValue - start) * t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Lerp<Vector3, VectorOptions>(getter, setter, duration, (start, t) => start + (endValue - start) * t);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Lerp<Color, ColorOptions>(getter, setter, duration, (start, t) => start + (endValue - start) * t);
        }

        // at gives the value at an eased position from the start value read on the first update.
        static TweenerCore<T, T, TOptions> Lerp<T, TOptions>(DOGetter<T> getter, DOSetter<T> setter, float duration, Func<T, float, T> at)
            where TOptions : struct
        {
            return Add(new TweenerCore<T, T, TOptions>(duration, null, () =>
            {
                T start = getter();
                return t => setter(at(start, t));
            }));
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            DOTweenRunner.Add(tween);
            return tween;
        }
    }
}
