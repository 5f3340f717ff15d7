/*
 * A guide step that highlights an element inside a scrolling list in a window. It finds the list
 * under the configured root. For an EnhancedScroller it hooks cell activation and recycling, so
 * the highlight and click handler follow the cell for the configured data index as it scrolls in
 * and out. For a plain ScrollRect or layout group it picks the child at that index. Destroy
 * unhooks the scroller callbacks.
 */
using zenrelin;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 列表引导
/// </summary>
public class ScrollerGuide : BaseGuideType
{
    private ResGuideScroller m_data;
    private EnhancedScroller m_enhanced_scroller;

    public ScrollerGuide(ResGuideScroller scroller)
    {
        m_order = scroller.order;
        m_finger_dir = scroller.finger;
        m_window_path = scroller.window;
        m_data = scroller;
    }

    public override void Destroy()
    {
        // Unhooking before base cleanup stops the scroller from calling back into a destroyed
        // guide.
        RemoveAttachedAction();
        base.Destroy();
    }

    private void RemoveAttachedAction()
    {
        if (m_enhanced_scroller != null)
        {
            m_enhanced_scroller.ClearCellviewAction();
        }
    }

    protected override Transform GetAttachedNode(BaseWindow window)
    {
        var trans = GetTrans(window.transform, m_data.root);
        if (trans == null)
            return null;
        m_enhanced_scroller = trans.GetComponent<EnhancedScroller>();
        if (m_enhanced_scroller != null)
        {
            m_enhanced_scroller.AttachCellviewAction(OnRecycle, OnActive);
            // Null when the target cell is out of view; OnActive adds the highlight later, when
            // that cell becomes active.
            Transform cellview = m_enhanced_scroller.GetActiveCellViewWithDataIndex(m_data.index);
            if (cellview == null)
                return null;
            Transform child = GetTrans(cellview, m_data.path);
            return child;
        }
        else
        {
            Transform content = TryLocateLayoutGroup(trans);
            Transform child =  GetTrans(content, m_data.path);
            return child;
        }
    }

    private Transform TryLocateLayoutGroup(Transform root)
    {
        ScrollRect scrollrect = root.GetComponent<ScrollRect>();
        LayoutGroup group = root.GetComponent<LayoutGroup>();
        GridLayoutGroup gridgroup = root.GetComponent<GridLayoutGroup>();
        if (scrollrect == null && group == null && gridgroup == null)
            return null;
        Transform content = null;
        if (scrollrect != null)
        {
            content = scrollrect.content;
        }
        else
        {
            // Without a ScrollRect the root itself holds the items; e.g. index 2 with only two
            // children returns null.
            content = root;
        }
        if (content == null || content.childCount <= m_data.index)
            return null;
        return content.GetChild(m_data.index);
    }

    private void OnActive(EnhancedScrollerCellView cell_view, int data_index)
    {
        // Cells are reused for different data indexes, so only the cell that is showing the target
        // index gets the highlight and the click.
        if (data_index == m_data.index)
        {
            Transform child = GetTrans(cell_view.transform, m_data.path);
            AddHighLightEffect(m_curr_window, child);
            AddClickEvent(child);
        }
    }


    private void OnRecycle(EnhancedScrollerCellView cell)
    {
        // Removes the highlight when the target's cell is recycled, so it does not stay on a cell
        // reused for other data.
        if (cell.dataIndex == m_data.index)
        {
            RemoveHighLightEffect();
            RemoveClickEvent();
        }
    }
}
