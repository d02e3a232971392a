// Stand-in for the Unity engine (not rebuilt): MonoBehaviour (messages found by name, Invoke,
// coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Type[] s_BoolArg = { typeof(bool) };

        internal bool m_Awoken;
        internal bool m_Live;      // OnEnable sent, OnDisable not yet
        internal bool m_Started;
        internal bool m_Dying;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>A method of the script's class (any visibility) with these parameter types.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            (Type, string, int) key = (type, name, parameters.Length);
            MethodInfo method;
            if (s_Methods.TryGetValue(key, out method))
            {
                return method;
            }
            for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
            }
            s_Methods[key] = method;
            return method;
        }

        /// <summary>Runs a method of the script; an exception is logged.</summary>
        internal void Call(MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal void SendMessage(string message)
        {
            MethodInfo method = FindMethod(GetType(), message, Type.EmptyTypes);
            if (method != null)
            {
                Call(method, null);
            }
        }

        internal void SendApplicationPause(bool paused)
        {
            MethodInfo method = FindMethod(GetType(), "OnApplicationPause", s_BoolArg);
            if (method != null)
            {
                Call(method, new object[] { paused });
            }
        }

        /// <summary>
        /// Awake the first time the object is active in the hierarchy, then OnEnable / OnDisable as
        /// (active and enabled) changes; an inactive or disabled behaviour's coroutines stop.
        /// </summary>
        internal void SyncState()
        {
            if (m_Dying || PlayerHost.s_Building)
            {
                return;
            }
            if (!gameObject.activeInHierarchy)
            {
                if (m_Live)
                {
                    m_Live = false;
                    SendMessage("OnDisable");
                }
                StopCoroutines(co => true);
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                SendMessage("Awake");
            }
            bool live = enabled && gameObject.activeInHierarchy && !m_Dying;
            if (live && !m_Live)
            {
                m_Live = true;
                SendMessage("OnEnable");
            }
            else if (!live && m_Live)
            {
                m_Live = false;
                SendMessage("OnDisable");
                // Unlike Unity, merely disabling the behaviour stops its coroutines here; Unity
                // stops them only when the GameObject goes inactive or the behaviour is destroyed.
                StopCoroutines(co => true);
            }
        }

        /// <summary>The end of a destroyed behaviour: OnDisable, OnDestroy, no more Invokes or coroutines.</summary>
        internal void Shutdown()
        {
            if (m_Live)
            {
                m_Live = false;
                SendMessage("OnDisable");
            }
            if (m_Awoken)
            {
                SendMessage("OnDestroy");
            }
            StopCoroutines(co => true);
            CancelInvoke();
            PlayerHost.s_Behaviours.Remove(this);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (m_Dying)
            {
                return;
            }
            MethodInfo method = FindMethod(GetType(), methodName, Type.EmptyTypes);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            // The due time is counted in real seconds from the frame's start, so it ignores
            // Time.timeScale, unlike Unity, where Invoke follows scaled game time.
            PlayerHost.s_Invokes.Add(new PlayerHost.InvokeCall(this, methodName, method, PlayerHost.s_FrameTime + time, repeatRate));
        }

        public void CancelInvoke()
        {
            PlayerHost.s_Invokes.RemoveAll(call => ReferenceEquals(call.owner, this));
        }

        public void CancelInvoke(string methodName)
        {
            PlayerHost.s_Invokes.RemoveAll(call => ReferenceEquals(call.owner, this) && call.methodName == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartRoutine(routine, null);
        }

        /// <summary>Starts the script's method of that name, which returns an IEnumerator.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = FindMethod(GetType(), methodName, Type.EmptyTypes);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartRoutine((IEnumerator)method.Invoke(this, null), methodName);
        }

        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Dying || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            PlayerHost.s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>Stops the coroutine started with this very enumerator.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            StopCoroutines(co => ReferenceEquals(co.m_Routine, routine));
        }

        /// <summary>Stops the coroutines started by this method name.</summary>
        public void StopCoroutine(string methodName)
        {
            StopCoroutines(co => co.m_MethodName == methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (!(routine is null))
            {
                routine.m_Done = true;
            }
        }

        void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in PlayerHost.s_Coroutines)
            {
                if (ReferenceEquals(coroutine.m_Owner, this) && match(coroutine))
                {
                    coroutine.m_Done = true;
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>A running coroutine: an enumerator stepped once per frame while what it yielded is due.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal bool m_Done;
        object m_Wait;
        int m_YieldFrame;
        double m_ResumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
        }

        /// <summary>Runs the enumerator to its next yield; an exception is logged and ends it.</summary>
        internal void Step()
        {
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                m_Done = true;
                return;
            }
            if (!more)
            {
                m_Done = true;
            }
            if (m_Done)
            {
                return;
            }
            m_Wait = m_Routine.Current;
            m_YieldFrame = PlayerHost.s_FrameCount;
            if (m_Wait is WaitForSeconds wait)
            {
                // The wait runs on the real clock, so Time.timeScale has no effect, unlike Unity,
                // where WaitForSeconds uses scaled time.
                m_ResumeAt = PlayerHost.RealTime + wait.m_Seconds;
            }
        }

        /// <summary>null and anything else: the next frame; WaitForSeconds: real seconds; WWW: once done; Coroutine: once finished.</summary>
        internal bool IsDue()
        {
            if (m_Wait is Coroutine other)
            {
                return other.m_Done;
            }
            if (PlayerHost.s_FrameCount <= m_YieldFrame)
            {
                return false;
            }
            if (m_Wait is WaitForSeconds)
            {
                return PlayerHost.s_FrameTime >= m_ResumeAt;
            }
            if (m_Wait is WWW www)
            {
                return www.isDone;
            }
            return true;
        }
    }
}
