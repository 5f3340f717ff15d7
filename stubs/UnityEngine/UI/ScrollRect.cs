// Stand-in for Unity's UnityEngine.UI.ScrollRect (a drag moves the content along the allowed axes; no elasticity or inertia): not the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;

        Vector2 m_PointerStartCursor;
        Vector2 m_ContentStartPosition;
        bool m_Dragging;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
                return;
            m_PointerStartCursor = eventData.position;
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
                return;
            // Unity measures the drag in the viewport's local space and keeps the content within
            // bounds according to the movement type; this stub adds the raw screen-pixel offset
            // with no limit.
            var offset = eventData.position - m_PointerStartCursor;
            var position = m_ContentStartPosition;
            if (m_Horizontal)
                position.x += offset.x;
            if (m_Vertical)
                position.y += offset.y;
            m_Content.anchoredPosition = position;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            m_Dragging = false;
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            base.OnDisable();
        }
    }
}
