// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent) with runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_Calls = new List<Delegate>();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// This stub has no RemoveListener or RemoveAllListeners, unlike Unity's UnityEvent.
        /// </summary>
        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            foreach (Delegate d in m_Calls.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
