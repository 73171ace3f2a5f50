// Stand-in for DOTween's ease equations (DG.Tweening): the standard curves of the Ease values used.
using System;

namespace DG.Tweening
{
    internal static class EaseCurve
    {
        const float BackOvershoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine:
                    return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InOutSine:
                    return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
                case Ease.InBack:
                    return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                // Every other Ease moves linearly here, unlike DOTween, which gives each Ease its
                // own curve.
                default:
                    return t;
            }
        }
    }
}
