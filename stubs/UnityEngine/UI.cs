// Stand-in for the Unity engine (not rebuilt): the UI components the scripts use. Nothing is drawn;
// they hold their values, fire their events, and HorizontalLayoutGroup lays out its children.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField]
        Sprite m_Sprite;
        [SerializeField]
        float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField]
        bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>Invoking it is a click.</summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        string m_Text = "";
        [SerializeField]
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        /// <summary>Setting a different text fires onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string text = value ?? "";
                if (text == m_Text)
                {
                    return;
                }
                m_Text = text;
                m_OnValueChanged.Invoke(text);
            }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        float m_MinValue;
        [SerializeField]
        float m_MaxValue = 1f;
        [SerializeField]
        float m_Value;
        [SerializeField]
        SliderEvent m_OnValueChanged = new SliderEvent();

        /// <summary>Kept within [minValue, maxValue]; a change fires onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float clamped = value < m_MinValue ? m_MinValue : value > m_MaxValue ? m_MaxValue : value;
                if (clamped == m_Value)
                {
                    return;
                }
                m_Value = clamped;
                m_OnValueChanged.Invoke(clamped);
            }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                this.value = m_Value;
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                this.value = m_Value;
            }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        float m_PreferredWidth = -1f;
        [SerializeField]
        float m_PreferredHeight = -1f;
        [SerializeField]
        float m_FlexibleWidth = -1f;
        [SerializeField]
        float m_FlexibleHeight = -1f;

        public float preferredWidth
        {
            get { return m_PreferredWidth; }
            set { m_PreferredWidth = value; }
        }

        public float preferredHeight
        {
            get { return m_PreferredHeight; }
            set { m_PreferredHeight = value; }
        }

        public float flexibleWidth
        {
            get { return m_FlexibleWidth; }
            set { m_FlexibleWidth = value; }
        }

        public float flexibleHeight
        {
            get { return m_FlexibleHeight; }
            set { m_FlexibleHeight = value; }
        }
    }

    public class HorizontalLayoutGroup : UIBehaviour
    {
        /// <summary>
        /// Each frame while enabled: the active children side by side, left to right, centred on
        /// the group; a child's width is its LayoutElement's preferredWidth when set, else its
        /// sizeDelta.x. Only x changes.
        /// </summary>
        internal void Layout()
        {
            List<RectTransform> children = new List<RectTransform>();
            List<float> widths = new List<float>();
            float total = 0f;
            foreach (Transform child in transform.m_Children)
            {
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                RectTransform rect = (RectTransform)child;
                LayoutElement element = child.GetComponent<LayoutElement>();
                // Unlike Unity, min and flexible widths, the group's padding and spacing, and
                // child size control play no part here, and children are never resized.
                float width = element != null && element.enabled && element.preferredWidth > 0f ? element.preferredWidth : rect.sizeDelta.x;
                total += width;
                children.Add(rect);
                widths.Add(width);
            }
            // Children are always centred on the group's origin with no gaps, whatever alignment
            // Unity's group would use; for example widths 100 and 50 give total 150, start x =
            // -75, and centres at -25 and 50.
            float x = -total / 2f;
            for (int i = 0; i < children.Count; i++)
            {
                Vector3 position = children[i].localPosition;
                children[i].localPosition = new Vector3(x + widths[i] / 2f, position.y, position.z);
                x += widths[i];
            }
        }
    }
}
