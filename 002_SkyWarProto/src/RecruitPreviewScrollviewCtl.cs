/*
 * Data source for the preview scroller. It holds the id list, reports rows at five ids per row
 * with a fixed height, and gives each row the full list plus its row index.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

public class RecruitPreviewScrollviewCtl : MonoBehaviour, IEnhancedScrollerDelegate {
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;
	public float Height = 162f;

	private List<int> m_good_ids = new List<int>();

	private void Start()
	{
		scroller.Delegate = this;
	}
	
	public void LoadData(List<int> ids)
	{
		m_good_ids = ids;
		scroller.ReloadData ();
	}
	
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		// Rounds up by integer division: 12 ids gives 11/5+1 = 3 rows. With 0 ids, -1/5 truncates
		// to 0, so one row is reported and all its cards are hidden.
		return (m_good_ids.Count - 1) / 5 + 1;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return Height;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// The cell prefab must carry a RecruitPreviewLine component for the cast.
		RecruitPreviewLine cellView = scroller.GetCellView (cellViewPrefab, dataIndex) as RecruitPreviewLine;
		cellView.SetData (m_good_ids, dataIndex);
		return cellView;
	}
}
