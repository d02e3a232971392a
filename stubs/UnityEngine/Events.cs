// Stand-in for the Unity engine (not rebuilt): UnityEvent and UnityAction (listeners added in code).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>The listeners, in the order added (Instantiate copies them).</summary>
        internal readonly List<Delegate> m_Calls = new List<Delegate>();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in m_Calls.ToArray())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in m_Calls.ToArray())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
