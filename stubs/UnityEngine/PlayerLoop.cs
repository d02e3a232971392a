// Stand-in for the Unity engine (not rebuilt): the player loop. PlayerHost is the API for the
// program that hosts the scripts (it registers the scenes and runs the frames).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PlayerHost
    {
        internal sealed class InvokeCall
        {
            internal readonly MonoBehaviour owner;
            internal readonly string methodName;
            internal readonly MethodInfo method;
            internal readonly float repeatRate;
            internal readonly long order;
            internal double due;

            internal InvokeCall(MonoBehaviour owner, string methodName, MethodInfo method, double due, float repeatRate)
            {
                this.owner = owner;
                this.methodName = methodName;
                this.method = method;
                this.due = due;
                this.repeatRate = repeatRate;
                order = NextId();
            }
        }

        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<string> s_SceneOrder = new List<string>();
        static long s_NextId;
        static string s_LoadedScene = "";
        static string s_PendingScene;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static bool s_Building;
        internal static int s_FrameCount;
        internal static double s_FrameTime;

        /// <summary>Backs Input.mousePosition.</summary>
        public static Vector3 MousePosition { get; set; }

        public static string LoadedScene
        {
            get { return s_LoadedScene; }
        }

        /// <summary>The live root objects in creation order (a snapshot).</summary>
        public static IList<GameObject> RootObjects
        {
            get { return s_Roots.ToArray(); }
        }

        internal static double RealTime
        {
            get { return s_Clock.Elapsed.TotalSeconds; }
        }

        internal static long NextId()
        {
            return ++s_NextId;
        }

        /// <summary>The build index of a scene is the order it was registered in.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                s_SceneOrder.Add(name);
            }
            s_Scenes[name] = build;
        }

        internal static void RequestLoad(string name)
        {
            if (name == null || !s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            s_PendingScene = name;
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= s_SceneOrder.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            s_PendingScene = s_SceneOrder[index];
        }

        /// <summary>Roots are kept in creation order.</summary>
        internal static void AddRoot(GameObject go)
        {
            int i = s_Roots.Count;
            while (i > 0 && s_Roots[i - 1].m_Id > go.m_Id)
            {
                i--;
            }
            s_Roots.Insert(i, go);
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Live)
                {
                    behaviour.SendApplicationPause(paused);
                }
            }
        }

        /// <summary>
        /// One frame: time, due Invokes, Start, Update, coroutines, LateUpdate, layout,
        /// end-of-frame destroys, then a pending scene load.
        /// </summary>
        public static void RunFrame()
        {
            s_FrameCount++;
            double now = RealTime;
            // This is unscaled, unclamped real time, unlike Unity, whose deltaTime is scaled by
            // Time.timeScale and capped at Time.maximumDeltaTime.
            Time.deltaTime = s_FrameCount == 1 ? 0f : (float)(now - s_FrameTime);
            s_FrameTime = now;

            RunInvokes();
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Live && !behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    behaviour.SendMessage("Start");
                }
            }
            SendToStarted("Update");
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (!coroutine.m_Done && coroutine.IsDue())
                {
                    coroutine.Step();
                }
            }
            s_Coroutines.RemoveAll(coroutine => coroutine.m_Done);
            SendToStarted("LateUpdate");
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Live && behaviour is HorizontalLayoutGroup group)
                {
                    group.Layout();
                }
            }
            DestroyPending();
            LoadPendingScene();
        }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Live && behaviour.m_Started)
                {
                    behaviour.SendMessage(message);
                }
            }
        }

        /// <summary>Due calls in order of due time; equal times in the order they were made.</summary>
        static void RunInvokes()
        {
            List<InvokeCall> due = s_Invokes.FindAll(call => call.due <= s_FrameTime);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (InvokeCall call in due)
            {
                if (!s_Invokes.Contains(call))
                {
                    continue; // cancelled by an earlier call
                }
                if (call.repeatRate > 0f)
                {
                    call.due += call.repeatRate;
                }
                else
                {
                    s_Invokes.Remove(call);
                }
                call.owner.Call(call.method, null);
            }
        }

        static void DestroyPending()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] pending = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object obj in pending)
                {
                    DestroyNow(obj);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component component in g.m_Components)
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            behaviour.m_Dying = true;
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component component in g.m_Components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            behaviour.Shutdown();
                        }
                    }
                }
                Transform parent = go.transform.m_Parent;
                if (parent is null)
                {
                    s_Roots.Remove(go);
                }
                else
                {
                    parent.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                }
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    foreach (Component component in g.m_Components)
                    {
                        component.m_Destroyed = true;
                    }
                }
            }
            else if (obj is Component component)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed");
                    return;
                }
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.m_Dying = true;
                    behaviour.Shutdown();
                }
                component.gameObject.m_Components.Remove(component);
                component.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                CollectTree(child.gameObject, tree);
            }
        }

        /// <summary>
        /// Destroys the roots not kept by DontDestroyOnLoad, runs the scene's builder with Awake and
        /// OnEnable deferred, then sends them component by component in creation order.
        /// </summary>
        static void LoadPendingScene()
        {
            string name = s_PendingScene;
            if (name == null)
            {
                return;
            }
            s_PendingScene = null;
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.m_KeepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            s_LoadedScene = name;
            s_Building = true;
            try
            {
                s_Scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_Building = false;
            }
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                behaviour.SyncState();
            }
            DestroyPending();
        }
    }
}
