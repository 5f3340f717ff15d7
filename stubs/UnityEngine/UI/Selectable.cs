// Stand-in for Unity's UnityEngine.UI.Selectable (interactable flag; a press selects the object): not the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public virtual bool IsInteractable() { return m_Interactable; }

        public virtual void Select()
        {
            var system = EventSystem.current;
            if (system != null)
                system.SetSelectedGameObject(gameObject);
        }

        /// <summary>A left press on an interactable object makes it the EventSystem's selection.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable() && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }
    }
}
