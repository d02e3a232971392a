// Stand-in for the Unity engine (not rebuilt): Component, Behaviour and the small built-in
// components the scripts use (CanvasGroup, AudioSource).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        internal override string GetName()
        {
            return m_GameObject.name;
        }

        internal override void SetName(string value)
        {
            m_GameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    behaviour.SyncState();
                }
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        bool m_BlocksRaycasts = true;

        /// <summary>
        /// Only blocksRaycasts is kept here, and setting it changes no hit-testing, unlike Unity,
        /// where false makes the group's children ignore raycasts.
        /// </summary>
        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        /// <summary>No sound here: the play is logged.</summary>
        public void Play()
        {
            Debug.Log("Play " + (m_Clip ? m_Clip.name : ""));
        }
    }
}
