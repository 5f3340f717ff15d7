// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger (calls the entries wired in the editor with the event's data): not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>Only the pointer click that the views wire; each entry of that event calls its listeners with the PointerEventData.</summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            foreach (var entry in triggers)
            {
                if (entry.eventID == EventTriggerType.PointerClick && entry.callback != null)
                    entry.callback.Invoke(eventData);
            }
        }
    }
}
