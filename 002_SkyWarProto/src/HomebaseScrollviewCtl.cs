/*
 * Feeds the unlock-building list to an EnhancedScroller as its delegate. Start wires the delegate,
 * and LoadData stores the list by reference and reloads the scroller. Cells have a fixed size of
 * 100 and each one is filled from the matching list entry.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

public class HomebaseScrollviewCtl : MonoBehaviour, IEnhancedScrollerDelegate {
    public EnhancedScroller scroller;

    public EnhancedScrollerCellView cellViewPrefab;

    private List<UnlockBuildingScrollData> m_data;

    void Start() {
        scroller.Delegate = this;
    }

    public void LoadData( List<UnlockBuildingScrollData> data ) {
        m_data = data;
        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller) {
        // Needs LoadData to have been called first, since m_data starts out null.
        return m_data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
        return 100;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        UnlockBuildingCellView cell = scroller.GetCellView(cellViewPrefab, dataIndex) as UnlockBuildingCellView;
        cell.gameObject.SetActive(true);
        cell.SetData(m_data[dataIndex]);
        return cell;
    }

}
