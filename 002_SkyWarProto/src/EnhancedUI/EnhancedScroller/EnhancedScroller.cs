/*
 * Callback types for an EnhancedScroller: one creates a cell view for the scroller, and the others
 * report scrolling, scroll position, snapping and tweening.
 */
using GenericPool;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// 创建cell的回调函数类型
    /// </summary>
    public delegate EnhancedScrollerCellView ScrollerCreateCell(EnhancedScroller scroller);

    /// <summary>
    /// 当scroller开始滚动时的回调函数类型
    /// </summary>
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);

    /// <summary>
    /// Gives listeners both a Vector2 value and a float scroll position in one call.
    /// </summary>
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);

    /// <summary>
    /// The cell index and the data index arrive as two separate ints.
    /// </summary>
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);

    /// <summary>
    /// The bool reports whether tweening is on or off.
    /// </summary>
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
