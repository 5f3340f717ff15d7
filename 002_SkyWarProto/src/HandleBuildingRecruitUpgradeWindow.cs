/*
 * Shows the upgrade dialog of a recruit building: current and next level, upgrade time and cost,
 * and a scrolling list of item ids from the next level's rate-drop entry. OnCreateWindow makes
 * this window the EnhancedScroller's delegate and loads the cell prefab once. Each OnOpenWindow
 * takes the Building from the first parameter, loads the shop, recruit and upgrade table entries,
 * rebuilds the list data, fills the labels and reloads the scroller. Pressing upgrade asks
 * BuildingSys to upgrade and, on completion, closes this window and the recruit window.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using zenrelin;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

public class HandleBuildingRecruitUpgradeWindow : BaseWindow, IEnhancedScrollerDelegate
{
    private Building m_currentBuilding;
    private BuildingInfo m_data;
    private ResBuildingShop m_build_info;
    /// <summary>
    /// Recruit entries are keyed by building level; both current and next level entries are needed
    /// to fill the list.
    /// </summary>
    private ResBuildingRecruit m_curLv_info;
    private ResBuildingRecruit m_nextLv_info;
    private ResBuildingUpgrade m_upgrade_cfg;

    private EnhancedScroller m_scroller;
    private EnhancedScrollerCellView m_cellViewPrefab;
    private List<int> m_scroll_data = new List<int>();
    /// <summary>
    /// Drop id behind the current list contents, -1 meaning none; lets a reopen at the same next
    /// level keep the list instead of rebuilding it.
    /// </summary>
    private int m_last_rate_drop_id = -1;

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // Expects a Building as the first parameter.
        m_currentBuilding = theParams[0] as Building;
        InitData();
        InitWindowdetail();
    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        CreateScrollView();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);

    }

    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();
        DestroyScrollView();
    }

    private void InitWindowdetail()
    {
        InitName();
        InitCost();
        InitScrollView();
    }

    private void InitData()
    {
        m_data = m_currentBuilding.Info;
        m_build_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(m_currentBuilding.Config.ID) as ResBuildingShop;
        m_curLv_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingRecruitList>(m_data.Level) as ResBuildingRecruit;
        m_nextLv_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingRecruitList>(m_data.Level + 1) as ResBuildingRecruit;
        // BuildingSys resolves the upgrade config id from the building config id and current
        // level.
        m_upgrade_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_data.Level)) as ResBuildingUpgrade;

        // Runs last because it reads the recruit entries loaded above.
        InitScrollData();
    }

    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        string name = sender.name;
        switch (name)
        {
            case "close_btn":
            case "close_bg":
                TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
                ClickClose(transform);
                break;
            case "upgrade_btn":
                TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
                ClickUpgrade(sender);
                break;
            default:
                break;
        }
    }

    private void ClickClose(Transform trans)
    {
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    private void ClickUpgrade(GameObject sender)
    {
        // Both windows close only in the completion callback, so the dialog stays open until the
        // upgrade call finishes.
        TCoreSystem<BuildingSys>.Instance.Upgrade(sender, m_currentBuilding, () =>
        {
            TCoreSystem<UISys>.Instance.CloseWindow(this);
            TCoreSystem<UISys>.Instance.CloseWindow("hero/building_recruit_window");
        });
    }

    private void InitName()
    {
        SetLabel(Find("panel/title/Text"), TextData.GetText(100044, EZFunTools.LinkStr("Lv", m_data.Level)));
        // Next level is shown as Level + 1, e.g. Lv5 for a level 4 building.
        SetLabel(Find("panel/title/increase"), "Lv" + (m_data.Level + 1));
        SetLabel(Find("panel/card/name"), EZFunTools.LinkStr(m_build_info.name, " ", "Lv", m_data.Level));
        SetBuildingModelIcon(Find("panel/card/model"), m_currentBuilding.Config.initModel);
    }

    private void InitCost()
    {
        // Time is cut by a decoration buff fraction and rounded up: upgrade_time 90 with a buff of
        // 0.25 gives 67.5, shown as 68.
        float time = Mathf.Ceil(m_upgrade_cfg.upgrade_time * (1 - TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33)));
        SetLabel(Find("panel/time/Text"), TextData.GetText(100007, GameUtils.FormatLeftTimeStr((int)time, 2)));
        // Only the first cost entry is checked: when the bag holds enough of item 10000 the label
        // is the plain amount, otherwise the amount goes through text 100081.
        SetLabel(Find("panel/upgrade_btn/Text"), m_upgrade_cfg.cost[0].num <= TCoreSystem<BagSys>.Instance.GetItemNumByID(10000) ? m_upgrade_cfg.cost[0].num.ToString() : TextData.GetText(100081, m_upgrade_cfg.cost[0].num.ToString()));
    }

    private void InitScrollData()
    {
        if (m_curLv_info != null && m_nextLv_info != null)
        {
            // The list already holds this drop's items, so the data is kept as it is.
            if (m_last_rate_drop_id == m_nextLv_info.Goldunlockhero)
            {
                return;
            }
            m_scroll_data.Clear();
            // Reset before the lookup so a missing drop entry leaves an empty list and no cached
            // id.
            m_last_rate_drop_id = -1;
            ResRatedrop drop = TCoreSystem<TableLoader>.Instance.GetEntry<ResRatedropList>(m_nextLv_info.Goldunlockhero) as ResRatedrop;
            if (drop != null)
            {
                m_last_rate_drop_id = m_nextLv_info.Goldunlockhero;
                for (int i = 0; i < drop.items.Count; i++)
                {
                    m_scroll_data.Add(drop.items[i].id);
                }
            }
        }
        else
        {
            m_scroll_data.Clear();
            m_last_rate_drop_id = -1;
        }
    }

    private void CreateScrollView()
    {
        m_scroller = Find("panel/scroll_view").GetComponent<EnhancedScroller>();
        m_scroller.Delegate = this;
        // The prefab is loaded once per window creation, and the scroller recycles cells made from
        // it.
        GameObject cellViewObject = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Item/hero/UnlockHero.prefab", typeof(GameObject)) as GameObject;
        m_cellViewPrefab = cellViewObject.GetComponent<EnhancedScrollerCellView>();
    }

    private void DestroyScrollView()
    {
        // Cleared so the destroyed window keeps no scroller or prefab references.
        m_scroller = null;
        m_cellViewPrefab = null;
    }

    private void InitScrollView()
    {
        // Makes the scroller query GetNumberOfCells, GetCellViewSize and GetCellView again for the
        // new data.
        m_scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_scroll_data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell has the fixed size 90.
        return 90f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The scroller hands back a recycled view of the prefab when it has one; the cast expects
        // that view to be an UnlockHeroCellView.
        UnlockHeroCellView itemView = scroller.GetCellView(m_cellViewPrefab, dataIndex) as UnlockHeroCellView;
        itemView.name = "Cell_" + dataIndex.ToString();
        itemView.SetData(m_scroll_data[dataIndex]);
        return itemView;
    }
}
