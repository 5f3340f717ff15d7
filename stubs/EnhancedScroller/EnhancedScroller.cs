// Stand-in for the EnhancedScroller asset (project-modified EnhancedScroller): asks its delegate for the cell count and
// the cell views, creates them from the delegate's prefab (or m_CreateCellDelegate), reuses recycled ones and refreshes
// them. There is no viewport: every cell is active, under the ScrollRect's content (or the scroller itself).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour, IEndDragHandler
    {
        public enum TweenType
        {
            immediate
        }

        /// <summary>Creates a cell instead of instantiating the prefab, when set.</summary>
        public ScrollerCreateCell m_CreateCellDelegate;

        /// <summary>Called when the list is dragged past its end (to load the next page).</summary>
        public Action scrollerOut;

        private IEnhancedScrollerDelegate m_Delegate;
        private bool m_ReloadPending;
        private readonly SmallList<EnhancedScrollerCellView> m_ActiveCells = new SmallList<EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> m_RecycledCells = new List<EnhancedScrollerCellView>();
        private readonly Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> m_PrefabOfCell = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();
        private Action<EnhancedScrollerCellView> m_OnRecycle;
        private Action<EnhancedScrollerCellView, int> m_OnActive;

        /// <summary>A reload asked for before it is set runs at the first frame after it is set.</summary>
        public IEnhancedScrollerDelegate Delegate
        {
            get { return m_Delegate; }
            set { m_Delegate = value; }
        }

        public int StartDataIndex { get; private set; }

        public int EndDataIndex { get; private set; }

        private Transform Container
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            }
        }

        private void Update()
        {
            if (m_ReloadPending && m_Delegate != null)
            {
                ReloadData();
            }
        }

        public void ReloadData(float scrollPositionFactor = 0)
        {
            if (m_Delegate == null)
            {
                m_ReloadPending = true;
                return;
            }
            m_ReloadPending = false;
            while (m_ActiveCells.Count > 0)
            {
                Recycle(m_ActiveCells[0]);
            }
            int count = m_Delegate.GetNumberOfCells(this);
            StartDataIndex = 0;
            EndDataIndex = count - 1;
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cell = m_Delegate.GetCellView(this, i, i);
                cell.cellIndex = i;
                cell.dataIndex = i;
                cell.transform.SetParent(Container, false);
                cell.transform.SetSiblingIndex(i);
                m_ActiveCells.Add(cell);
                if (m_OnActive != null)
                {
                    m_OnActive(cell, i);
                }
            }
        }

        /// <summary>Without a viewport the position is not kept or reset: every cell shows.</summary>
        public void ReloadData(bool resetPosition)
        {
            ReloadData(0f);
        }

        /// <summary>A recycled cell made from the same prefab, or a new one.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab, int dataIndex)
        {
            EnhancedScrollerCellView cell = m_RecycledCells.Find(c => c != null && m_PrefabOfCell.TryGetValue(c, out EnhancedScrollerCellView prefab) && prefab == cellPrefab);
            if (cell != null)
            {
                m_RecycledCells.Remove(cell);
            }
            else
            {
                cell = m_CreateCellDelegate != null ? m_CreateCellDelegate(this) : Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
                m_PrefabOfCell[cell] = cellPrefab;
                cell.transform.SetParent(Container, false);
            }
            cell.dataIndex = dataIndex;
            cell.gameObject.SetActive(true);
            return cell;
        }

        /// <summary>Every cell is in view, so the jump only reports completion.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0, Action jumpComplete = null)
        {
            if (jumpComplete != null)
            {
                jumpComplete();
            }
        }

        public void AttachCellviewAction(Action<EnhancedScrollerCellView> onRecycle, Action<EnhancedScrollerCellView, int> onActive)
        {
            m_OnRecycle = onRecycle;
            m_OnActive = onActive;
        }

        public void ClearCellviewAction()
        {
            m_OnRecycle = null;
            m_OnActive = null;
        }

        public SmallList<EnhancedScrollerCellView> GetActiveCellView()
        {
            return m_ActiveCells;
        }

        public Transform GetActiveCellViewWithDataIndex(int dataIndex)
        {
            for (int i = 0; i < m_ActiveCells.Count; i++)
            {
                if (m_ActiveCells[i].dataIndex == dataIndex)
                {
                    return m_ActiveCells[i].transform;
                }
            }
            return null;
        }

        public void RefreshActiveCellViews()
        {
            for (int i = 0; i < m_ActiveCells.Count; i++)
            {
                m_ActiveCells[i].RefreshCellView();
            }
        }

        /// <summary>A drag that moved the content up past its start asks for more (vertical lists).</summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollerOut != null && scrollRect != null && scrollRect.content != null && scrollRect.content.anchoredPosition.y > 0)
            {
                scrollerOut();
            }
        }

        private void Recycle(EnhancedScrollerCellView cell)
        {
            m_ActiveCells.Remove(cell);
            if (cell == null)
            {
                return;
            }
            cell.OnRecycled();
            if (m_OnRecycle != null)
            {
                m_OnRecycle(cell);
            }
            cell.gameObject.SetActive(false);
            m_RecycledCells.Add(cell);
        }
    }
}
