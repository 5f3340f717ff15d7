using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// 当cell的可见性发生变化时的处理
    /// </summary>
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
}
