/*
 * Shows the upgrade dialog for a resource building. The building arrives as the first open
 * parameter. On each open the window registers its buttons (only the first time), loads the
 * building's shop row, the output rows and the upgrade row, then fills the title, the capacity and
 * speed lines, and the cost and time. All config ids come from BuildingSys.GetUpgradeCfgID with
 * the building id and a level. The upgrade button hands the building to BuildingSys.Upgrade, and
 * its completion callback closes this window and the resource building window.
 */
using zenrelin;
using UnityEngine;

public class HandleResBuildingUpgradeWindow : BaseWindow
{
    /// <summary>
    /// Set from theParams[0]. The as-cast gives null for any other type, and InitData would then
    /// throw.
    /// </summary>
    private Building m_currentBuilding;
    private BuildingInfo m_data;

    



    private ResBuildingShop m_build_info;
    private ResResOutput m_curLv_info;
    private ResResOutput m_nextLv_info;
    private ResBuildingUpgrade m_upgrade_cfg;

    /// <summary>
    /// Guards AddUITrigger so the buttons are registered once, even though it runs on every open.
    /// </summary>
    private bool m_addedUITrigger;

    private void AddUITrigger()
    {

        if (m_addedUITrigger)
        {
            return;
        }
        m_addedUITrigger = true;

        RegistBtnAction(Find("panel/upgrade_btn"), ClickUpgrade);
        RegistBtnAction(Find("panel/close_btn"), ClickClose);
    }


    private void ClickClose(Transform trans)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    /// <summary>
    /// The callback closes both this dialog and the parent building window by its path once
    /// BuildingSys finishes the upgrade.
    /// </summary>
    private void ClickUpgrade(Transform trans)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<BuildingSys>.Instance.Upgrade(gameObject, m_currentBuilding, delegate
        {
            TCoreSystem<UISys>.Instance.CloseWindow(this);
            TCoreSystem<UISys>.Instance.CloseWindow(
                "ResBuildingWindow/ResBuilding_ui_window");
        });
    }



    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // InitData and InitWindowdetail both rely on this building, so it must be set before they
        // run.
        m_currentBuilding = theParams[0] as Building;
        AddUITrigger();
        InitData();
        InitWindowdetail();
    }

    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);
    }
    

    private void InitWindowdetail()
    {
        InitName();
        InitLimits();
        InitCost();
    }

    /// <summary>
    /// Caches the table rows that the Init* methods read. GetEntry results are not null-checked
    /// here; only InitLimits checks m_build_info and m_curLv_info.
    /// </summary>
    private void InitData()
    {
        m_data = m_currentBuilding.Info;
        m_build_info = (ResBuildingShop)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(
            m_currentBuilding.Config.ID);
        m_curLv_info = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(
            TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_data.Level)
            );
        m_nextLv_info = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(
            TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_data.Level + 1)
            );
        // Uses the current level's config id, like m_curLv_info, but looks it up in the upgrade
        // table.
        m_upgrade_cfg =
            (ResBuildingUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(
                TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_data.Level));
    }

    private void InitName()
    {
        SetLabel(Find("panel/title/Text"),
            EZFunTools.LinkStr(m_build_info.name, " ", "Lv", m_data.Level));
        SetLabel(Find("panel/title/Text_upgrade"), TextData.GetText(100044, "Lv" + m_data.Level));
        SetLabel(Find("panel/title/increase"), "Lv" + (m_data.Level + 1));
        SetBuildingModelIcon(Find("panel/model"), m_build_info.initModel);
    }

    /// <summary>
    /// Only the first cost entry is shown. When its amount is no larger than the bag count of item
    /// 10000, it appears as a plain number; otherwise it is wrapped in text 100081.
    /// </summary>
    private void InitCost()
    {
        ResItem item = (ResItem)TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(m_upgrade_cfg.cost[0].id);
        LoadIcon(Find("panel/upgrade_btn/bg/ico"), "ResourceItem/", item.icon);
        string coinStr;
        if (m_upgrade_cfg.cost[0].num <=
            TCoreSystem<BagSys>.Instance.GetItemNumByID(10000))
        {
            coinStr = m_upgrade_cfg.cost[0].num.ToString();
        }
        else
        {
            coinStr =
                TextData.GetText(100081,
                    m_upgrade_cfg.cost[0].num.ToString());
        }
        SetLabel(Find("panel/upgrade_btn/Text"), coinStr);
        // Upgrade time is reduced by decoration buff 33 and rounded up. Example: 600 s with a 0.1
        // buff gives 540; 7 s with 0.1 gives 6.3, which rounds up to 7.
        float t=Mathf.Ceil(m_upgrade_cfg.upgrade_time * (1- TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33)));
        SetLabel(Find("panel/time/Text"),
            TextData.GetText(100007, GameUtils.FormatLeftTimeStr((int)t, 2)));
    }

    /// <summary>
    /// If the shop row or the current output row is missing, it logs which one and leaves the
    /// capacity and speed labels untouched.
    /// </summary>
    private void InitLimits()
    {
        if (m_build_info == null || m_curLv_info == null)
        {
            if (m_build_info == null) Debug.LogError("BuildingShop.xls doesn't have ID " + m_data.Config.ID);
            else
                Debug.LogError("ResResOutput.xls doesn't have ID " +
                                 TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_data.Level));
            return;
        }

        //capacity
        SetLabel(Find("panel/capacity/Text"), GetCapacityStr(m_curLv_info.ID / 1000, m_data.Level));
        //speed
        SetLabel(Find("panel/output_speed/Text"), GetSpeedStr(m_curLv_info.ID / 1000, m_data.Level));
    }

    /// <summary>
    /// Reads the row at cfgId and at cfgId + 1. When there is no next row or no increase, it shows
    /// capacity alone (text 200101); otherwise it shows the capacity and the gain (text 201802).
    /// Example: 500 and 650 give "500" and "150".
    /// </summary>
    private string GetCapacityStr(int id, int base_level)
    {
        int cfgId = TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(id, base_level);

        ResResOutput tech_buff = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(cfgId);
        ResResOutput next_buff =
            (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(cfgId + 1);
        if (tech_buff == null)
        {
            Debug.LogError("ResResOutput.xls doesn't have id = " + cfgId);
            return string.Empty;
        }
        if (next_buff == null || next_buff.capacity - tech_buff.capacity <= 0)
            return TextData.GetText(200101, tech_buff.capacity.ToString());
        return TextData.GetText(201802, tech_buff.capacity.ToString(),
            (next_buff.capacity - tech_buff.capacity).ToString());
    }

    /// <summary>
    /// Same shape as GetCapacityStr, using speed with texts 200102 and 201803.
    /// </summary>
    private string GetSpeedStr(int id, int base_level)
    {
        int cfgId = TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(id, base_level);

        ResResOutput tech_buff = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(cfgId);
        ResResOutput next_buff =
            (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(cfgId + 1);
        if (tech_buff == null)
        {
            Debug.LogError("ResResOutput.xls doesn't have id = " + cfgId);
            return string.Empty;
        }
        if (next_buff == null || next_buff.speed - tech_buff.speed <= 0)
            return TextData.GetText(200102, tech_buff.speed.ToString());
        return TextData.GetText(201803, tech_buff.speed.ToString(),
            (next_buff.speed - tech_buff.speed).ToString());
    }
}
