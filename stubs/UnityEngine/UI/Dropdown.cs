// Stand-in for Unity's UnityEngine.UI.Dropdown (options, value, caption, onValueChanged; the list is not drawn): not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Dropdown, this stub handles no clicks or submits, so the list of options
    /// never opens.
    /// </summary>
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;

            public string text { get { return m_Text; } set { m_Text = value; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] Text m_CaptionText;
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options ?? (m_Options = new List<OptionData>()); }
            set { m_Options = value; RefreshShownValue(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new DropdownEvent()); }
            set { m_OnValueChanged = value; }
        }

        /// <summary>Clamped to the options; a change shows the option and is reported. With no options, or the same value, nothing happens.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (Application.isPlaying && (value == m_Value || options.Count == 0))
                    return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        void RefreshShownValue()
        {
            if (m_CaptionText == null)
                return;
            var data = m_Value >= 0 && m_Value < options.Count ? options[m_Value] : null;
            m_CaptionText.text = data != null && data.text != null ? data.text : string.Empty;
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }
    }
}
