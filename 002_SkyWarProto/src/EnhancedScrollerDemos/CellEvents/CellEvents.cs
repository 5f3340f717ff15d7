namespace EnhancedScrollerDemos.CellEvents
{
    /// <summary>
    /// 单元格文本内容按钮回调函数定义
    /// </summary>
    public delegate void CellButtonTextClickedDelegate(string value);
}
