// Stand-in for Unity IAP's store callbacks arriving from the platform: a hidden object kept
// across scenes runs each queued answer on a frame after the one that queued it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class PurchasingRunner : MonoBehaviour
    {
        static PurchasingRunner instance;
        static readonly Queue<KeyValuePair<int, Action>> pending = new Queue<KeyValuePair<int, Action>>();

        internal static void Later(Action action)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[UnityPurchasing]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<PurchasingRunner>();
            }
            pending.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        void Update()
        {
            while (pending.Count > 0 && pending.Peek().Key < Time.frameCount)
            {
                pending.Dequeue().Value();
            }
        }
    }
}
