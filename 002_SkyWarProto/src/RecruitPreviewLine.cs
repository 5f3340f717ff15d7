/*
 * Scroller row of five cards. Row n shows ids n*5 through n*5+4 and hides slots past the end of
 * the list.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecruitPreviewLine : EnhancedScrollerCellView {
	private List<int> m_good_id;

	public virtual void SetData(List<int> good_id, int data_index)
	{
		m_good_id = good_id;
		SetActive (transform, true);
		InitDetail (data_index);
	}

	private void InitDetail (int data_index)
	{
		Transform recruitCard = null;
		// For example, with 12 ids row 2 shows ids at positions 10 and 11 on card_0 and card_1,
		// and hides card_2 to card_4.
		int dataIndex = data_index * 5;
		for (int i = 0; i < 5; i++) {
			recruitCard = Find ("layout_group/card_" + i);
			if (dataIndex < m_good_id.Count) {
				SetActive (recruitCard, true);
				recruitCard.GetComponent<RecruitPreviewCard> ().SetData (m_good_id [dataIndex]);
			} else {
				SetActive (recruitCard, false);
			}
			dataIndex++;
		}
	}
}
