// Stand-in for DOTween's ShortcutExtensions (DG.Tweening): Transform tweens. The transform is the
// tween's target, so the tween is dropped once it is destroyed.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(duration, target, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = start + (endValue - start) * t;
            }));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(duration, target, () =>
            {
                float start = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.x = start + (endValue - start) * t;
                    target.localPosition = p;
                };
            }));
        }

        // The path starts at the transform's position and goes through the waypoints.
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            return DOTween.Add(new TweenerCore<Vector3, Path, PathOptions>(duration, target, () =>
            {
                Vector3[] wps = new Vector3[path.Length + 1];
                wps[0] = target.localPosition;
                Array.Copy(path, 0, wps, 1, path.Length);
                Path curve = new Path(wps, resolution);
                return t => target.localPosition = curve.GetPoint(t);
            }));
        }

        // FastBeyond360 turns through the full difference of the Euler angles, several turns if
        // it is more than 360.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(duration, target, () =>
            {
                Vector3 start = target.eulerAngles;
                return t => target.rotation = Quaternion.Euler(start + (endValue - start) * t);
            }));
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(duration, target, () =>
            {
                Vector3 start = target.localEulerAngles;
                return t => target.localRotation = Quaternion.Euler(start + (endValue - start) * t);
            }));
        }

        // Swings the scale out by punch and back vibrato times, dying away to the start scale;
        // swings to the other side are scaled by elasticity.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3[], VectorOptions>(duration, target, () =>
            {
                Vector3 start = target.localScale;
                return t =>
                {
                    float swing = MathF.Sin(t * vibrato * MathF.PI);
                    if (swing < 0f)
                    {
                        swing *= elasticity;
                    }
                    target.localScale = start + punch * (swing * (1f - t));
                };
            }));
        }
    }
}
