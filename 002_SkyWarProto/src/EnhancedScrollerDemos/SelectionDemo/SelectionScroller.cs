using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SelectionDemo
{
    /// <summary>
    /// 处理cell被选择后的回调函数接口
    /// </summary>
    public delegate void SelectedDelegate(EnhancedScrollerCellView cellView);
}
