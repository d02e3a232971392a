// Stand-in for the Unity engine (not rebuilt): GameObject, its components and its activity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly long m_Id;
        internal bool m_ActiveSelf = true;
        internal bool m_KeepOnLoad;
        readonly RectTransform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool asRoot)
        {
            this.name = name;
            m_Id = PlayerHost.NextId();
            // Every object gets a RectTransform in this stub, unlike Unity, where a new GameObject
            // gets a plain Transform and a RectTransform only when a UI component needs one.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (asRoot)
            {
                PlayerHost.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_Transform.m_Parent;
                return m_ActiveSelf && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Adds a component with Unity's serialized defaults; it is awake and enabled at once when
        /// the object is active in the hierarchy (deferred while a scene is being built).
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.m_GameObject = this;
            m_Components.Add(component);
            Cloner.ApplyDefaults(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerHost.s_Behaviours.Add(behaviour);
                behaviour.SyncState();
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshActivity();
        }

        /// <summary>Brings every behaviour of the tree in line with its activity (Awake, OnEnable, OnDisable).</summary>
        internal void RefreshActivity()
        {
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.SyncState();
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.RefreshActivity();
            }
        }
    }
}
