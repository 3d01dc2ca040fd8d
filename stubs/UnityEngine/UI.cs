// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the widgets keep their state (text,
// sprite, colour, value, isOn) and raise their events; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter, MiddleRight }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
    }
    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour { }
    /// <summary>
    /// Selectable here has no interactable flag, so Press checks only isActiveAndEnabled, unlike
    /// Unity's Button, which also ignores clicks when not interactable.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>The host's `tap`: what a click does.</summary>
        public void Press() { if (isActiveAndEnabled) Engine.Click(this, onClick.Invoke); }
    }
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; if (value != null && m_IsOn) value.NotifyToggleOn(this); }
        }
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.OnlyOn(this)) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
        internal void SwitchOff() { m_IsOn = false; onValueChanged.Invoke(false); }
        /// <summary>The host's `tap`: a click switches it on, or off outside a group.</summary>
        public void Press() { if (isActiveAndEnabled) Engine.Click(this, () => isOn = m_Group != null && !m_Group.allowSwitchOff ? true : !isOn); }
    }
    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        List<Toggle> Members()
        {
            List<Toggle> l = new List<Toggle>();
            foreach (GameObject go in Engine.AllObjects())
                foreach (Toggle t in go.GetComponents<Toggle>()) if (t.group == this) l.Add(t);
            return l;
        }
        internal bool OnlyOn(Toggle t) { return Members().TrueForAll(o => o == t || !o.isOn); }
        internal void NotifyToggleOn(Toggle on)
        {
            foreach (Toggle t in Members()) if (t != on && t.isOn) t.SwitchOff();
        }
        public bool AnyTogglesOn() { return Members().Exists(t => t.isOn); }
    }
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;
        public float minValue;
        public float maxValue = 1;
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float size = 1;
        float v;
        /// <summary>
        /// Invokes onValueChanged on every assignment, even when the value is unchanged, unlike
        /// Unity's Scrollbar, which notifies only on a change.
        /// </summary>
        public float value { get { return v; } set { v = Mathf.Clamp01(value); onValueChanged.Invoke(v); } }
    }
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class EventSystem : UIBehaviour { }
    public class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }
}
