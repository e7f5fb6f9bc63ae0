// Stand-ins for UnityEngine.UI.Toggle and ToggleGroup: setting isOn to a new value fires onValueChanged;
// a toggle in a group turns the group's other toggles off when it comes on.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition
        {
            None = 0,
            Fade = 1
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();
        [SerializeField] private Graphic m_Graphic;
        [SerializeField] private ToggleTransition m_ToggleTransition = ToggleTransition.Fade;

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public Graphic graphic { get { return m_Graphic; } set { m_Graphic = value; } }
        public ToggleTransition toggleTransition { get { return m_ToggleTransition; } set { m_ToggleTransition = value; } }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                    m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn)
                        m_Group.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        private void Set(bool value, bool notify)
        {
            if (m_IsOn == value)
                return;
            // A group that does not allow switching off keeps its last toggle on.
            if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.IsOnlyOn(this) && notify)
                return;
            m_IsOn = value;
            if (value && m_Group != null)
                m_Group.NotifyToggleOn(this, notify);
            if (m_Graphic != null)
                m_Graphic.canvasRenderer.SetAlpha(value ? 1f : 0f);
            if (notify)
                m_OnValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
                isOn = !isOn;
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            OnPointerClick(null);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;

        // The toggles whose group is this one (found among the live objects).
        private List<Toggle> Toggles()
        {
            List<Toggle> list = new List<Toggle>();
            foreach (Component c in UnityStandIn.Engine.liveComponents)
            {
                Toggle t = c as Toggle;
                if (t != null && !t.destroyed && ReferenceEquals(t.group, this))
                    list.Add(t);
            }
            return list;
        }

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        public void RegisterToggle(Toggle toggle)
        {
        }

        public void UnregisterToggle(Toggle toggle)
        {
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            NotifyToggleOn(toggle, true);
        }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback)
        {
            foreach (Toggle t in Toggles())
            {
                if (t == toggle || t == null)
                    continue;
                if (sendCallback)
                {
                    bool allow = m_AllowSwitchOff;
                    m_AllowSwitchOff = true;
                    t.isOn = false;
                    m_AllowSwitchOff = allow;
                }
                else
                {
                    t.SetIsOnWithoutNotify(false);
                }
            }
        }

        internal bool IsOnlyOn(Toggle toggle)
        {
            foreach (Toggle t in Toggles())
            {
                if (t != toggle && t != null && t.isOn)
                    return false;
            }
            return true;
        }

        public bool AnyTogglesOn()
        {
            foreach (Toggle t in Toggles())
            {
                if (t != null && t.isOn)
                    return true;
            }
            return false;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            List<Toggle> on = new List<Toggle>();
            foreach (Toggle t in Toggles())
            {
                if (t != null && t.isOn)
                    on.Add(t);
            }
            return on;
        }

        public void SetAllTogglesOff()
        {
            SetAllTogglesOff(true);
        }

        public void SetAllTogglesOff(bool sendCallback)
        {
            bool allow = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in Toggles())
            {
                if (t == null)
                    continue;
                if (sendCallback)
                    t.isOn = false;
                else
                    t.SetIsOnWithoutNotify(false);
            }
            m_AllowSwitchOff = allow;
        }
    }
}
