// Stand-in for Unity's UnityEngine.UI.ToggleGroup (one toggle on at a time): not the engine.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity, nothing at start-up turns a toggle on, or turns extra ones off, when the
    /// group's rule is broken.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;

        readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        /// <summary>Turns every other toggle of the group off.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            if (toggle == null || !m_Toggles.Contains(toggle))
                throw new System.ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
            foreach (var t in m_Toggles.ToArray())
            {
                if (t != toggle)
                    t.isOn = false;
            }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
                m_Toggles.Add(toggle);
        }

        public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

        public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }
    }
}
