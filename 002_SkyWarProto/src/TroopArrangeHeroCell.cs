/*
 * A scroller cell that splits a drag by its direction. A drag that starts mostly vertical moves
 * this cell's icon; any other drag is handed to the enclosing ScrollRect so the list still
 * scrolls. During its own drag, the icon is lifted under dragParentTr and follows the pointer at
 * the offset captured when the drag began. When the drag ends, the icon is put back in the cell
 * and the first IDroppable found under the pointer receives Drop with the icon and this cell.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using SkyWarProto;


public class TroopArrangeHeroCell : EnhancedScrollerCellView, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Decided once in OnBeginDrag and reused by OnDrag and OnEndDrag, so one gesture is never
    /// split between the icon and the list.
    /// </summary>
    bool isSelfDrag = false;
    public ScrollRect parentScroll;

    public Transform dragParentTr;
    public RectTransform icon;

    private RectTransform m_rectTr;
    private Vector3 m_posBeforeDrag;
    /// <summary>
    /// The pointer's world position at the start of the drag. Subtracting it from the icon's start
    /// position gives the grab offset that OnDrag keeps constant.
    /// </summary>
    private Vector3 m_dragPosBeforeDrag;

    void Start()
    {
        parentScroll = GetComponentInParent<ScrollRect>();
        m_rectTr = GetComponent<RectTransform>();
    }

    public void OnBeginDrag(PointerEventData data)
    {
        Vector2 delta = data.delta;
        isSelfDrag = GetIfSelfDrag(delta);

        // When no parent ScrollRect was found, even a sideways drag moves the icon.
        if (!isSelfDrag && parentScroll != null)
        {
            parentScroll.OnBeginDrag(data);
            return;
        }

        // The icon moves under dragParentTr for the length of the drag; OnEndDrag puts it back
        // under the cell.
        icon.SetParent(dragParentTr);
        m_posBeforeDrag = icon.position;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(icon, data.position, data.pressEventCamera, out m_dragPosBeforeDrag);
    }

    private bool GetIfSelfDrag(Vector2 delta)
    {
        // Only a strictly larger vertical component counts. For example, a delta of (3, 5) drags
        // the icon, while (5, 5) scrolls the list.
        if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
        {
            return true;
        }
        return false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isSelfDrag && parentScroll != null)
        {
            parentScroll.OnDrag(eventData);
            return;
        }

        Vector3 dragPos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rectTr, eventData.position, eventData.pressEventCamera, out dragPos))
        {
            // For example, an icon starting at (10, 0) grabbed at (12, 1) has an offset of (-2,
            // -1), so a pointer at (20, 5) puts the icon at (18, 4).
            icon.position = dragPos + (m_posBeforeDrag - m_dragPosBeforeDrag);
        }
        else
        {
            Debug.LogWarning("not hit");
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isSelfDrag && parentScroll != null)
        {
            parentScroll.OnEndDrag(eventData);
            return;
        }

        // The local position, scale and rotation are reset so the icon sits back exactly in the
        // cell.
        icon.SetParent(base.transform);
        icon.localPosition = Vector3.zero;
        icon.localScale = Vector3.one;
        icon.localRotation = Quaternion.identity;

        List<UnityEngine.EventSystems.RaycastResult> raycastResults = new List<RaycastResult>();
        // The pointer is raycast again with the module that produced the current hit, and only the
        // first object implementing IDroppable gets Drop.
        eventData.pointerCurrentRaycast.module.Raycast(eventData, raycastResults);

        foreach (var r in raycastResults)
        {
            if (r.gameObject != null)
            {
                var g = r.gameObject.GetComponent<IDroppable>();
                if (g != null)
                {
                    g.Drop(icon.gameObject, this);
                    break;
                }
            }
        }
    }
}
