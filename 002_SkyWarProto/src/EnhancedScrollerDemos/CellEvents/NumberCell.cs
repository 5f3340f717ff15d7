using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.CellEvents
{
    /// <summary>
    /// 单元格整数按钮的回调函数定义
    /// </summary>
    public delegate void CellButtonIntegerClickedDelegate(int value);
}
