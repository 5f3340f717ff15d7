/*
 * Drives the home base upgrade panel. Opening takes the Building from the first parameter,
 * registers the two buttons once, then loads table rows for the current level, the next level and
 * the upgrade cost. It fills the limit, time and cost labels and hands an unlock list to
 * HomebaseScrollviewCtl. The unlock list is kept between opens and rebuilt only when the
 * building's level differs from the last open. Upgrading goes through BuildingSys.Upgrade, and its
 * callback closes this window and the home base info window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandleHomeBaseUpgradeWindow : BaseWindow {
    private Building m_currentBuilding;
    private object m_homeBaseInfo;
    private zenrelin.ResBuildingShop m_build_info;
    private zenrelin.ResHomeBaseUpgrade m_curLv_info;
    private zenrelin.ResHomeBaseUpgrade m_nextLv_info;
    private zenrelin.ResBuildingUpgrade m_upgrade_cfg;

    /// <summary>
    /// -1 means no data has been loaded yet; InitData compares against it to decide whether to
    /// rebuild the unlock list.
    /// </summary>
    private int m_level = -1;

    private Transform stop_1;
    private Transform stop_2;
    private Transform give_up;
    private Transform box_close;
    private Transform btn_give_up;

    /// <summary>
    /// Guards against registering the button handlers twice, since OnOpenWindow runs on every open.
    /// </summary>
    private bool m_addedUITrigger = false;

    /// <summary>
    /// Cached unlock rows passed to the scroller; the list is replaced rather than cleared when
    /// rebuilt.
    /// </summary>
    private List<UnlockBuildingScrollData> scroll_data;

    EnhancedUI.EnhancedScroller.EnhancedScroller m_scroller;

    public override void OnCreateWindow() {
        base.OnCreateWindow();

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams) {
        base.OnOpenWindow(theParams);
        // Order matters: InitData needs m_currentBuilding, and InitWindowdetail reads the rows
        // InitData loads.
        m_currentBuilding = theParams[0] as Building;

        AddUITrigger();
        InitData();
        InitWindowdetail();

    }

    public override void RefreshWindow(params object[] theParams) {
        // Only the base refresh runs; labels and lists keep the values from the last open.
        base.RefreshWindow(theParams);

    }

    private void InitWindowdetail() {
        InitLimits();
        InitCost();
        InitScrollView();
    }

    private void InitData() {
        // The previous level is saved before it is overwritten, so the unlock list is rebuilt when
        // the level changed.
        int _level = m_level;
        m_level = m_currentBuilding.Info.Level;

        m_build_info = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResBuildingShopList>(m_currentBuilding.Config.ID) as zenrelin.ResBuildingShop;
        m_curLv_info = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResHomeBaseUpgradeList>(m_level) as zenrelin.ResHomeBaseUpgrade;
        // This is null at the highest level (so is m_upgrade_cfg): nothing is unlocked, no cost is
        // shown, the time reads zero, and the upgrade button's check refuses.
        m_nextLv_info = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResHomeBaseUpgradeList>(m_level + 1) as zenrelin.ResHomeBaseUpgrade;
        // The cost and time row is found through an id computed by BuildingSys from the building
        // config ID and the current level.
        m_upgrade_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResBuildingUpgradeList>(TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_level)) as zenrelin.ResBuildingUpgrade;

        InitUnlockBuildingData( _level == -1 || _level != m_level);
    }

    private void AddUITrigger() {
        if (m_addedUITrigger) {
            return;
        }
        m_addedUITrigger = true;

        RegistBtnAction(Find("panel/upgrade_btn"), ClickUpgrade);
        RegistBtnAction(Find("panel/close_btn"), ClickClose);
    }

    private void ClickClose(Transform trans) {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();

        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    private void ClickUpgrade(Transform trans) {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        TCoreSystem<BuildingSys>.Instance.Upgrade(gameObject, m_currentBuilding, () => {
            // Closes this window and the home base info window once the upgrade request reports
            // back.
            TCoreSystem<UISys>.Instance.CloseWindow(this);
            TCoreSystem<UISys>.Instance.CloseWindow("HomeBase/HomeBaseInfo_ui_window");
        });
    }

    private void InitCost() {
        zenrelin.ResItem res_item;
        // Without an upgrade row, the label is cleared and the icon is left as it was.
        if (m_upgrade_cfg == null) {
            SetLabel(Find("panel/upgrade_btn/Text"), "");
            return;
        }
        // Only the first cost entry is shown, both for its icon and its amount.
        res_item = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResItemList>(m_upgrade_cfg.cost[0].id) as zenrelin.ResItem;

        LoadIcon(Find("panel/upgrade_btn/bg/ico"), "ResourceItem/", res_item.icon);

        string cost;
        // The amount is compared with the bag count of item 10000, the value
        // Goods.ResourceType.Coin has. For example, a cost of 500 against a bag count of 300 uses
        // text 100081 formatted with "500"; a bag count of 600 shows a plain "500".
        if(m_upgrade_cfg.cost[0].num <= TCoreSystem<BagSys>.Instance.GetItemNumByID(10000)) {
            cost = m_upgrade_cfg.cost[0].num.ToString();
        } else {
            cost = TextData.GetText(100081, new string[] { m_upgrade_cfg.cost[0].num.ToString() });
        }

        SetLabel(Find("panel/upgrade_btn/Text"), cost);
    }


    private void InitLimits()
    {
        // Either missing row stops all label setup; the log names whichever table lacked the id,
        // checking the shop row first.
        if(m_build_info == null || m_curLv_info == null) {
            if(m_build_info == null) {
                Debug.LogError("BuildingShop.xls doesn't have ID " + m_currentBuilding.ConfigID);
            } else {
                Debug.LogError("HomeBaseUpgrade.xls doesn't have ID " + m_level);
            }
            return;
        }

        SetLabel(Find("panel/make_limit/Text"), GetTypeLimitStr(1, m_level));
        SetLabel(Find("panel/res_limit/Text"), GetTypeLimitStr(2, m_level));
        SetLabel(Find("panel/visit_limit/Text"), GetVisitLimitStr());
        SetLabel(Find("panel/title/Text"), TortaDorTools.LinkStr(m_build_info.name, " ", "Lv", m_level));
        SetLabel(Find("panel/title/Text_upgrade"), TextData.GetText(100044, new string[] { TortaDorTools.LinkStr("Lv", m_level) }));
        // The target level is the current one plus one, for example Lv5 shows "Lv6".
        SetLabel(Find("panel/title/increase"), "Lv" + (m_level + 1));

        // The upgrade time is reduced by the decoration buff factor and rounded up. For example,
        // 95 seconds with a 0.1 buff gives 85.5, which shows as 86; with no upgrade row the time
        // is 0.
        float left_time = m_upgrade_cfg == null ? 0 : Mathf.Ceil(m_upgrade_cfg.upgrade_time * (1 - TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33) ) );
        SetLabel(Find("panel/time/Text"), TextData.GetText(100007, new string[] { GameUtils.FormatLeftTimeStr((int)left_time, 2) }));
    }

    private string GetVisitLimitStr() {
        // The increase is the next level's visitor_max minus the current one. For example, 10 then
        // 12 gives text 200011 with "10" and "2"; no next row or no increase uses 200005 with the
        // current value alone.
        int _nextLimit = m_nextLv_info != null ? (m_nextLv_info.visitor_max - m_curLv_info.visitor_max) : 0;
        if(_nextLimit > 0) {
            return TextData.GetText(200011, new string[] { m_curLv_info.visitor_max.ToString(), _nextLimit.ToString() });
        } else {
            return TextData.GetText(200005, new string[] { m_curLv_info.visitor_max.ToString() });
        }
    }

	/// <summary>
    /// 建筑类型：1:军事设施 2:资源设施 3:功能设施 4:行动会客厅
	/// </summary>
	private string GetTypeLimitStr(int building_type, int base_level)
    {
        var _baseBuilding = m_currentBuilding.GetActorComponent<HomeBaseBuilding>();
        int _currentLimit = _baseBuilding.GetBuildingTypeLimit(building_type, base_level);
        int _nextLimit = _baseBuilding.GetBuildingTypeLimit(building_type, base_level + 1);

        // A next limit of 0 or no increase shows only the current limit (200001 for type 1, 200002
        // otherwise). For example, current 3 and next 5 shows 3 with an increase of 2.
        if(_nextLimit == 0 || (_nextLimit - _currentLimit) <= 0) {
            return TextData.GetText(building_type == 1 ? 200001 : 200002, new string[] { _currentLimit.ToString() });
        } else {
            return TextData.GetText(building_type == 1 ? 200009 : 200010, new string[] { _currentLimit.ToString(), (_nextLimit - _currentLimit).ToString() });
        }
    }

    /// <summary>
    /// 获取大本下一级可以解锁的建筑列表
    /// </summary>
    private void InitUnlockBuildingData( bool level_changed )
    {
        // An unchanged level reuses the existing list; a first call always builds one.
        if ( level_changed == false && scroll_data != null)
            return;

        scroll_data = new List<UnlockBuildingScrollData>();

        // With no next-level row the loop does not run and the list stays empty. The next row's
        // building_limit is read with the same index, so both rows are expected to list the same
        // slots.
        for (int i = 0; m_nextLv_info != null && i < m_curLv_info.building_limit.Count; i++) {
            if(m_curLv_info.building_limit[i].num < m_nextLv_info.building_limit[i].num) {
                int id = TCoreSystem<BuildingSys>.Instance.GetBuildingIDByLimitIndex(i);
                // For example, a slot whose num goes from 2 to 3 adds one entry with count 1,
                // keyed by the building id that BuildingSys maps to that slot index.
                int count = m_nextLv_info.building_limit[i].num - m_curLv_info.building_limit[i].num;
                scroll_data.Add(new UnlockBuildingScrollData() { id = id, count = count });
            }
        }
    }

    private void InitScrollView() {
        HomebaseScrollviewCtl scroller = Find("panel/Scroller").GetComponent<HomebaseScrollviewCtl>();
        if (scroller != null) {
            scroller.LoadData(scroll_data);
        }
    }

    void CreateScrollView() {
        Transform container = Find("panel/Scroller");
        m_scroller = container.GetComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
        m_scroller.Delegate = container.GetComponent<FightRecordScrollView>();
    }

    void DestroyScrollView() {
        m_scroller = null;
    }
}
