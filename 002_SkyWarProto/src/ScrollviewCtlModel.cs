using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feeds a list of ints to an EnhancedScroller, one cell per element.
/// </summary>
public class ScrollviewCtlModel : MonoBehaviour, IEnhancedScrollerDelegate
{
    /// <summary>
    /// EnhancedScroller对象
    /// </summary>
    public EnhancedScroller scroller;

    /// <summary>
    /// cell预制物
    /// </summary>
    public EnhancedScrollerCellView cellViewPrefab;

    /// <summary>
    /// 数据
    /// </summary>
    private List<int> m_data;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        // 自身作为委托注册
        scroller.Delegate = this;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="data"></param>
    public void LoadData(List<int> data = null)
    {
        // 赋值数据
        m_data = data;
        // 展示数据
        scroller.ReloadData();
    }

    /// <summary>
    /// 获取数据数量
    /// </summary>
    /// <param name="scroller"></param>
    /// <returns></returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // A null list counts as zero cells, so GetCellView is never asked for an index.
        return m_data == null ? 0 : m_data.Count;
    }


    /// <summary>
    /// 获取单元格式高度
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell gets the same fixed size of 100, whatever its data.
        return 100;
    }


    /// <summary>
    /// 获取单元格式
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <param name="cellIndex"></param>
    /// <returns></returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // 获取单元格式
        CellViewModel cellView = scroller.GetCellView(cellViewPrefab, dataIndex) as CellViewModel;
        // 设置数据
        cellView.SetData(m_data[dataIndex]);
        // 返回单元格式
        return cellView;
    }
}
