// Stand-in for Unity's UnityEngine.UI.Toggle (isOn, group, onValueChanged; a click flips it): not the engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new ToggleEvent()); }
            set { m_OnValueChanged = value; }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        /// <summary>
        /// Unlike Unity, registering a toggle that is already on does not turn the group's other
        /// toggles off.
        /// </summary>
        void SetToggleGroup(ToggleGroup newGroup)
        {
            if (m_Group != null)
                m_Group.UnregisterToggle(this);
            if (newGroup != null && IsActive())
                newGroup.RegisterToggle(this);
        }

        /// <summary>In a group that may not be all off, the last toggle on stays on.</summary>
        void Set(bool value)
        {
            if (m_IsOn == value)
                return;
            m_IsOn = value;
            // Unity also requires the group itself to be active and enabled, and shows or hides
            // the checkmark graphic; this stub does neither.
            if (m_Group != null && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
            }
            onValueChanged.Invoke(m_IsOn);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable())
                return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null);
            base.OnDisable();
        }
    }
}
