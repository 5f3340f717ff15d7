// Stand-in for Unity's UnityEngine.UI.InputField (text with limit and events, focus, label update; no keyboard): not the engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IDeselectHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

        bool m_HasFocus;

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new OnChangeEvent()); }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit ?? (m_OnEndEdit = new SubmitEvent()); }
            set { m_OnEndEdit = value; }
        }

        /// <summary>0 means no limit; a new limit cuts the current text.</summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                    text = m_Text.Substring(0, m_CharacterLimit);
            }
        }

        public bool isFocused { get { return m_HasFocus; } }

        /// <summary>A changed value is cut to the limit, shown on the label and reported through onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                    return;
                // Unity also removes newlines and tabs from a single-line field, which is the
                // default, and applies the content validation; this stub only strips NUL
                // characters.
                value = (value ?? string.Empty).Replace("\0", string.Empty);
                m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
                UpdateLabel();
                onValueChanged.Invoke(m_Text);
            }
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_Text;
            if (m_Placeholder != null)
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        /// <summary>Starts editing (as a tap on the field does).</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            // Unity takes focus on the next update and needs a text component with a font; this
            // stub focuses at once, without either.
            m_HasFocus = true;
        }

        /// <summary>Ends editing and reports the text through onEndEdit.</summary>
        public void DeactivateInputField()
        {
            if (!m_HasFocus)
                return;
            m_HasFocus = false;
            onEndEdit.Invoke(m_Text);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            ActivateInputField();
        }

        /// <summary>
        /// Unity activates an unfocused field on submit; this stub only ends an edit in progress,
        /// so a submit on an unfocused field does nothing.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) { DeactivateInputField(); }

        /// <summary>Selecting another object ends the edit.</summary>
        public virtual void OnDeselect(BaseEventData eventData) { DeactivateInputField(); }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }
    }
}
