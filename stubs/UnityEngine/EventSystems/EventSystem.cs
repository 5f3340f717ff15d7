// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (current system, selection, raycasts over the enabled raycasters): not the engine.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        /// <summary>The first enabled EventSystem, as in Unity; null when the scene has none.</summary>
        public static EventSystem current
        {
            get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
            set
            {
                int index = s_EventSystems.IndexOf(value);
                if (index >= 0)
                {
                    s_EventSystems.RemoveAt(index);
                    s_EventSystems.Insert(0, value);
                }
            }
        }

        GameObject m_CurrentSelected;
        bool m_SelectionGuard;

        /// <summary>Moves the selection: the old object gets OnDeselect, the new one OnSelect.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            if (selected != m_CurrentSelected)
            {
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        /// <summary>Asks every active raycaster, then orders the hits front to back.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var module in BaseRaycaster.All())
            {
                if (module != null && module.IsActive())
                    module.Raycast(eventData, raycastResults);
            }
            raycastResults.Sort((a, b) => a.depth != b.depth ? b.depth.CompareTo(a.depth) : a.distance.CompareTo(b.distance));
        }

        /// <summary>Whether a raycaster finds a UI object under the pointer (a touch's finger id, or a negative id for the mouse).</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 position = Input.mousePosition;
            if (pointerId >= 0)
            {
                bool found = false;
                for (int i = 0; i < Input.touchCount && !found; i++)
                {
                    var touch = Input.GetTouch(i);
                    if (touch.fingerId == pointerId)
                    {
                        position = touch.position;
                        found = true;
                    }
                }
                if (!found)
                    return false;
            }
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { pointerId = pointerId, position = position }, results);
            return results.Count > 0;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }
    }
}
