// Stand-in for DOTween's hidden update component: one object kept across scenes that advances
// every live tween by the frame's time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            tweens.Add(tween);
        }

        // Tweens added during this pass (from callbacks) start on the next frame.
        void Update()
        {
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.active)
                {
                    continue;
                }
                if (!ReferenceEquals(tween.target, null) && tween.target == null)
                {
                    tween.active = false;
                    continue;
                }
                tween.Step(Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}
