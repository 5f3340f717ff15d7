/*
 * Adapter between an EnhancedScroller and a list of rank entries. Start registers this component
 * as the scroller's delegate. LoadData stores the list and rank type and then reloads the
 * scroller. The scroller then asks for the cell count, a fixed cell size and each cell view, which
 * is pulled from the prefab pool and filled through RankingCellView.SetData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

//一个只关心显示与UI交互的滚动容器
public class RankingScrollViewCtl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public float CellSize = 80f;

    int m_rank_type;
    List<SkyWarProto.RankUnit> m_data;

    // Use this for initialization
    void Start()
    {
        scroller.Delegate = this;
    }

    //加载数据
    public void LoadData(List<SkyWarProto.RankUnit> data, int rank_type, bool keep_position = false)
    {
        m_rank_type = rank_type;
        m_data = data;
        scroller.ReloadData(keep_position);
    }

    // ==== IEnhancedScrollerDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Before any data is loaded, the scroller gets zero cells.
        if (m_data == null) return 0;
        return m_data.Count;
    }

    //每个cell的长度
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return CellSize;
    }

    //获取每个cell
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The prefab must carry a RankingCellView; otherwise the as-cast gives null and SetData
        // throws.
        var cellView = scroller.GetCellView(cellViewPrefab, dataIndex) as RankingCellView;
        cellView.SetData(m_rank_type, m_data[dataIndex]);
        return cellView;

    }
}
