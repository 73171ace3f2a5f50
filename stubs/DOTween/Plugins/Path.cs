// Stand-in for DOTween's Path (DG.Tweening.Plugins.Core.PathCore): a Catmull-Rom curve through
// waypoints, walked at constant speed.
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>
    /// Always builds a Catmull-Rom curve, unlike DOTween's Path, which also takes a PathType and
    /// can be linear.
    /// </summary>
    public class Path
    {
        readonly Vector3[] samples;
        readonly float[] lengths;

        // Each segment is sampled resolution times; lengths[i] is the distance along the curve to
        // samples[i].
        internal Path(Vector3[] wps, int resolution)
        {
            int segments = wps.Length - 1;
            samples = new Vector3[segments * resolution + 1];
            lengths = new float[samples.Length];
            samples[0] = wps[0];
            for (int s = 0; s < segments; s++)
            {
                Vector3 p0 = wps[s == 0 ? 0 : s - 1];
                Vector3 p3 = wps[s + 2 < wps.Length ? s + 2 : s + 1];
                for (int k = 1; k <= resolution; k++)
                {
                    int i = s * resolution + k;
                    samples[i] = CatmullRom(p0, wps[s], wps[s + 1], p3, (float)k / resolution);
                    lengths[i] = lengths[i - 1] + (samples[i] - samples[i - 1]).magnitude;
                }
            }
        }

        internal Vector3 GetPoint(float perc)
        {
            float total = lengths[lengths.Length - 1];
            if (perc <= 0f || total <= 0f)
            {
                return samples[0];
            }
            float d = perc * total;
            for (int i = 1; i < samples.Length; i++)
            {
                if (lengths[i] >= d)
                {
                    float seg = lengths[i] - lengths[i - 1];
                    float f = seg > 0f ? (d - lengths[i - 1]) / seg : 1f;
                    return samples[i - 1] + (samples[i] - samples[i - 1]) * f;
                }
            }
            return samples[samples.Length - 1];
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2
                + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }
    }
}
