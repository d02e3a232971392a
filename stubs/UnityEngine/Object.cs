// Stand-in for the Unity engine (not rebuilt): Object, the base of everything the engine owns, with
// Instantiate (a deep copy of a GameObject tree), Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Marks a non-public field that the engine serializes (copied by Instantiate, defaulted by AddComponent).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

#pragma warning disable CS0660, CS0661 // == treats destroyed objects as null; Equals stays reference equality
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_DestroyPending;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        static bool IsNull(Object o)
        {
            return o is null || o.m_Destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            if (original is Component component)
            {
                go = component.gameObject;
            }
            if (go is null)
            {
                // For an object outside any GameObject, this stub makes a shallow copy that shares
                // its lists and nested objects with the original, unlike Unity, which copies the
                // serialized data in depth.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = Cloner.CloneTree(go);
            return map[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            // The rotation argument is never applied here, unlike Unity, which gives the clone
            // that rotation.
            if (clone is GameObject go)
            {
                go.transform.position = position;
            }
            else if (clone is Component component)
            {
                component.transform.position = position;
            }
            return clone;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_DestroyPending)
            {
                return;
            }
            obj.m_DestroyPending = true;
            PlayerHost.s_PendingDestroy.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        /// <summary>Keeps the root of the object's tree across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component component)
            {
                go = component.gameObject;
            }
            if (IsNull(go))
            {
                return;
            }
            // A child's root is kept here; Unity instead only warns for an object that is not a
            // root and keeps nothing.
            while (!(go.transform.m_Parent is null))
            {
                go = go.transform.m_Parent.gameObject;
            }
            go.m_KeepOnLoad = true;
        }
    }
#pragma warning restore CS0660, CS0661

    /// <summary>
    /// What the engine's serialization does for the scripts: the serialized fields of a type, the
    /// defaults AddComponent gives them, and the deep copy Instantiate makes of them.
    /// </summary>
    internal static class Cloner
    {
        const int MaxDepth = 7;

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Public or [SerializeField] instance fields of a serializable type, base classes included.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && CanSerialize(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            result = fields.ToArray();
            s_Fields[type] = result;
            return result;
        }

        static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.IsArray)
            {
                // Unlike Unity's serializer, this accepts nested containers such as
                // List<List<int>> or arrays of arrays, because it checks element types
                // recursively.
                return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType());
            }
            if (IsList(t))
            {
                return CanSerialize(t.GetGenericArguments()[0]);
            }
            return t.IsValueType || IsPlainClass(t);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>A [Serializable] class of the scripts (not an engine object, not a .NET library type).</summary>
        static bool IsPlainClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static object NewInstance(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return FormatterServices.GetUninitializedObject(t);
        }

        /// <summary>Null strings become "", null lists and arrays empty, null [Serializable] classes new.</summary>
        internal static void ApplyDefaults(object obj, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(obj);
                if (value == null)
                {
                    if (t == typeof(string))
                    {
                        f.SetValue(obj, "");
                    }
                    else if (t.IsArray)
                    {
                        f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                    }
                    else if (IsList(t) || typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        f.SetValue(obj, Activator.CreateInstance(t, true));
                    }
                    else if (IsPlainClass(t) && depth < MaxDepth)
                    {
                        value = NewInstance(t);
                        ApplyDefaults(value, depth + 1);
                        f.SetValue(obj, value);
                    }
                }
                else if (IsPlainClass(t) && depth < MaxDepth)
                {
                    ApplyDefaults(value, depth + 1);
                }
            }
        }

        /// <summary>
        /// Clones the tree of a GameObject; returns the map from every original object of the tree
        /// (GameObjects and components) to its clone. The clone is an active-as-the-original root.
        /// </summary>
        internal static Dictionary<Object, Object> CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> originals = new List<Component>();
            GameObject root = CloneObject(original, map, originals);
            root.name = original.name + "(Clone)";
            foreach (Component source in originals)
            {
                Component clone = (Component)map[source];
                CopyFields(source, clone, map, 0);
                if (!(clone is Transform))
                {
                    ApplyDefaults(clone);
                }
            }
            foreach (Component source in originals)
            {
                if (map[source] is MonoBehaviour behaviour)
                {
                    PlayerHost.s_Behaviours.Add(behaviour);
                }
            }
            PlayerHost.AddRoot(root);
            root.RefreshActivity();
            return map;
        }

        static GameObject CloneObject(GameObject original, Dictionary<Object, Object> map, List<Component> originals)
        {
            GameObject clone = new GameObject(original.name, false);
            clone.m_ActiveSelf = original.m_ActiveSelf;
            map[original] = clone;
            foreach (Component component in original.m_Components)
            {
                Component copy;
                if (component is Transform)
                {
                    copy = clone.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.m_GameObject = clone;
                    clone.m_Components.Add(copy);
                }
                map[component] = copy;
                originals.Add(component);
            }
            foreach (Transform child in original.transform.m_Children)
            {
                GameObject childClone = CloneObject(child.gameObject, map, originals);
                childClone.transform.m_Parent = clone.transform;
                clone.transform.m_Children.Add(childClone.transform);
            }
            return clone;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
            }
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || type.IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                Object clone;
                return map.TryGetValue(obj, out clone) ? clone : obj;
            }
            if (value is UnityEventBase unityEvent)
            {
                UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(value.GetType(), true);
                foreach (Delegate call in unityEvent.m_Calls)
                {
                    copy.m_Calls.Add(Remap(call, map));
                }
                return copy;
            }
            if (value is Array array)
            {
                Type elementType = array.GetType().GetElementType();
                Array copy = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), elementType, map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                Type elementType = value.GetType().GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, elementType, map, depth + 1));
                }
                return copy;
            }
            // Plain classes nested more than seven levels deep become null here, while Unity's
            // serializer stops at a depth of ten.
            if (depth >= MaxDepth)
            {
                return null;
            }
            object instance = NewInstance(value.GetType());
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }

        /// <summary>A listener bound to an object of the cloned tree is bound to its clone.</summary>
        static Delegate Remap(Delegate call, Dictionary<Object, Object> map)
        {
            Object clone;
            if (call.Target is Object target && map.TryGetValue(target, out clone))
            {
                return Delegate.CreateDelegate(call.GetType(), clone, call.Method);
            }
            return call;
        }
    }
}
