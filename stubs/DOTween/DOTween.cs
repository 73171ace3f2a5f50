// Stand-in for DOTween's DOTween class (DG.Tweening): creates tweens and hands them to the runner.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(duration, null, () =>
            {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new TweenerCore<Vector2, Vector2, VectorOptions>(duration, null, () =>
            {
                Vector2 start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(duration, null, () =>
            {
                Vector3 start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new TweenerCore<Color, Color, ColorOptions>(duration, null, () =>
            {
                Color start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            DOTweenRunner.Add(tween);
            return tween;
        }
    }
}
