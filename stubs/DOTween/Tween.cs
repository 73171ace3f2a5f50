// Stand-in for DOTween's Tween (DG.Tweening): the running state of one tween, advanced each frame
// by DOTweenRunner.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal readonly UnityEngine.Object target;

        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float elapsed;

        // startup reads the start value on the first update and returns the setter for an eased
        // position (0 = start, 1 = end).
        internal Tween(float duration, UnityEngine.Object target, Func<Action<float>> startup)
        {
            this.duration = duration;
            this.target = target;
            this.startup = startup;
        }

        internal void Step(float deltaTime)
        {
            elapsed += deltaTime;
            int loop = duration > 0 ? (int)(elapsed / duration) : int.MaxValue;
            bool complete = loops >= 0 && loop >= loops;
            float t;
            if (complete)
            {
                loop = loops - 1;
                t = 1f;
            }
            else
            {
                t = duration > 0 ? elapsed / duration - loop : 1f;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            try
            {
                if (apply == null)
                {
                    apply = startup();
                }
                apply(EaseCurve.Evaluate(ease, t));
            }
            catch (Exception e)
            {
                // As DOTween's safe mode does, a tween whose value can no longer be read or written
                // is dropped.
                Debug.LogWarning("DOTween: a tween's target failed and the tween was killed: " + e);
                active = false;
                return;
            }
            Call(onUpdate);
            if (complete && active)
            {
                active = false;
                Call(onComplete);
            }
        }

        static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
            }
        }
    }
}
