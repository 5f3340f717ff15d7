/*
 * Extension on EnhancedScroller that calls OnCellHide on each active cell view implementing
 * IHideEnhanceCell; other cells are skipped and a null active list returns at once.
 */
using EnhancedUI.EnhancedScroller;


/// <summary>
/// enhance scroller扩展 
/// </summary>
public static class EnhanceScrollerExtend
{

    /// <summary>
    /// 通知被隐藏的cell
    /// </summary>
    /// <param name="scroller"></param>
    public static void NotifyVisibleCellHided(this EnhancedScroller scroller)
    {
        var cellsActive = scroller.GetActiveCellView();
        if (cellsActive == null)
            return;

        for (int i = 0; i < cellsActive.Count; i++)
        {
            var cell = cellsActive[i] as IHideEnhanceCell;
            if (cell != null)
                cell.OnCellHide();
        }
    }
}
