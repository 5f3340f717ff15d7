/*
 * Feeds a list of Charge records to an EnhancedScroller. LoadData stores the list and reloads, and
 * the scroller then asks for a count, a fixed 246 size per row, and recycled ChargeCardCellView
 * rows filled by index.
 */
using System.Collections.Generic;
using UnityEngine;

using EnhancedUI.EnhancedScroller;
using SkyWarProto;

public class ChargeScrollView : MonoBehaviour, IEnhancedScrollerDelegate {

	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab_1;

	private List<Charge> m_data;

	private void Start()
	{
		scroller.Delegate = this;
	}
	//interface ,manual
	public void LoadData(List<Charge> data)
	{
		m_data = data;
		scroller.ReloadData ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return m_data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
        return 246;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		ChargeCardCellView cardCellView = scroller.GetCellView(cellViewPrefab_1, dataIndex) as  ChargeCardCellView;
		cardCellView.SetData(m_data[dataIndex]);

		return cardCellView;
	}
}
