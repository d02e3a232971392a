// Stand-in for the Unity engine (not rebuilt): Transform and RectTransform (the tree of objects,
// sibling order, and plain positions: world = parents' offsets added, no rotation or scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        [SerializeField]
        Vector3 m_LocalPosition;
        [SerializeField]
        Vector3 m_LocalScale = Vector3.one;
        [SerializeField]
        Vector3 m_LocalEulerAngles;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>The object goes last among the new parent's children; null makes it a root.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            for (Transform t = parent; !(t is null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself");
                    return;
                }
            }
            Vector3 world = position;
            if (m_Parent is null)
            {
                PlayerHost.s_Roots.Remove(gameObject);
            }
            else
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (parent is null)
            {
                PlayerHost.AddRoot(gameObject);
            }
            else
            {
                parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.RefreshActivity();
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        List<Transform> Siblings()
        {
            return m_Parent is null ? null : m_Parent.m_Children;
        }

        public int GetSiblingIndex()
        {
            List<Transform> siblings = Siblings();
            return siblings == null ? PlayerHost.s_Roots.IndexOf(gameObject) : siblings.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings();
            // A root object keeps its place here, as does one moved by SetAsLastSibling below,
            // while Unity reorders the scene's root objects.
            if (siblings == null)
            {
                return;
            }
            siblings.Remove(this);
            siblings.Insert(System.Math.Max(0, System.Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = Siblings();
            if (siblings != null)
            {
                siblings.Remove(this);
                siblings.Add(this);
            }
        }

        public Vector3 position
        {
            // Adds the parents' local positions only; Unity would also apply each parent's
            // rotation and scale, so world positions here match Unity only while those are
            // identity.
            get { return m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent is null ? value : value - m_Parent.position; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalEulerAngles; }
            set { m_LocalEulerAngles = value; }
        }
    }

    public sealed class RectTransform : Transform
    {
        static readonly Vector2 s_Half = new Vector2(0.5f, 0.5f);

        [SerializeField]
        Vector2 m_SizeDelta;
        [SerializeField]
        Vector2 m_AnchorMin = s_Half;
        [SerializeField]
        Vector2 m_AnchorMax = s_Half;
        [SerializeField]
        Vector2 m_Pivot = s_Half;

        internal RectTransform()
        {
        }

        /// <summary>The x and y of localPosition.</summary>
        public Vector2 anchoredPosition
        {
            // Same value as localPosition; in Unity it is measured from the anchor reference point
            // instead, so the two differ unless the anchors and the parent's pivot line up.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        /// <summary>The lower left corner relative to the anchors: anchoredPosition - sizeDelta * pivot.</summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - new Vector2(m_SizeDelta.x * m_Pivot.x, m_SizeDelta.y * m_Pivot.y); }
            set
            {
                Vector2 offset = value - offsetMin;
                m_SizeDelta = m_SizeDelta - offset;
                anchoredPosition = anchoredPosition + new Vector2(offset.x * (1 - m_Pivot.x), offset.y * (1 - m_Pivot.y));
            }
        }

        /// <summary>The upper right corner relative to the anchors: anchoredPosition + sizeDelta * (1 - pivot).</summary>
        public Vector2 offsetMax
        {
            get { return anchoredPosition + new Vector2(m_SizeDelta.x * (1 - m_Pivot.x), m_SizeDelta.y * (1 - m_Pivot.y)); }
            set
            {
                Vector2 offset = value - offsetMax;
                m_SizeDelta = m_SizeDelta + offset;
                anchoredPosition = anchoredPosition + new Vector2(offset.x * m_Pivot.x, offset.y * m_Pivot.y);
            }
        }

        public Rect rect
        {
            // Size is sizeDelta alone; in Unity stretched anchors add a share of the parent's
            // size, which is ignored here.
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }
}
