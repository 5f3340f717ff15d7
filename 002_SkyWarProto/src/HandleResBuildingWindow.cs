/*
 * Resource-building info panel built on BuildingWindowBase, which supplies m_currentBuilding,
 * m_data and m_build_info. On open, the base setup runs first. Then the output row for the current
 * level is fetched, and the labels show stored amount against capacity and the speed boosted by
 * decoration buffs. The upgrade button opens the upgrade dialog and passes the current building to
 * it.
 */
using zenrelin;
using UnityEngine;

public class HandleResBuildingWindow : BuildingWindowBase
{
    /// <summary>
    /// Row id is Config.ID * 1000 + Level; for example, building 11 at level 4 reads row 11004.
    /// </summary>
    private ResResOutput m_upgrade_info;




    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        InitWindowdetail();
    }

    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);
    }

    /// <summary>
    /// Passes m_currentBuilding as the open parameter that HandleResBuildingUpgradeWindow reads as
    /// theParams[0].
    /// </summary>
    protected override void OnClickUpgrade(Transform trans)
    {
        base.OnClickUpgrade(trans);
        TCoreSystem<UISys>.Instance.OpenWindow("ResBuildingWindow/ResBuilding_upgrade_window",
            true, UILayer.Dynamic, m_currentBuilding);
    }


    /// <summary>
    /// base.InitWindowdetail runs first. InitData and InitBuildingInfo then read m_currentBuilding,
    /// m_data and m_build_info from the base class.
    /// </summary>
    protected override void InitWindowdetail()
    {
        base.InitWindowdetail();
        InitData();
        InitBuildingInfo();
    }

    private void InitData()
    {
        m_upgrade_info = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(
            m_currentBuilding.Config.ID * 1000 + m_data.Level);
    }

    private void InitBuildingInfo()
    {
        // A missing shop or output row is logged, and the right panel is left unfilled.
        if (m_build_info == null || m_upgrade_info == null)
        {
            if (m_build_info == null) Debug.LogError("BuildingShop.xls doesn't have ID " + m_data.Config.ID);
            else
                Debug.LogError("ResResOutput.xls doesn't have ID " +
                                 TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID,
                                     (m_data.IsRecycled ? 1 : 0)));
            return;
        }

        Transform trans = Find("panelRight/right");
        //capacity
        SetLabel(trans.Find("capacity/Text"),
            TextData.GetText(200101, ""));
        SetLabel(trans.Find("capacity/number"),
            GetCapacityStr(m_upgrade_info.ID /1000, m_data.Level));
        //speed
        SetLabel(trans.Find("output_speed/Text"),
            TextData.GetText(200102, ""));
        SetLabel(trans.Find("output_speed/text/number"),
            GetSpeedStr(m_upgrade_info.ID / 1000, m_data.Level).ToString());
        //info
        SetLabel(trans.Find("description/Text"),m_build_info.desc);
    }

    private void InitResourceIcon()
    {
        ResItem item = (ResItem)TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(m_upgrade_info.itemid);
        LoadIcon(Find("panelRight/right/capacity/bg/ico"), "ResourceItem/", item.icon);
        LoadIcon(Find("panelRight/right/output_speed/bg/ico"), "ResourceItem/", item.icon);
    }

    /// <summary>
    /// Builds "stored/capacity", e.g. 120 stored and capacity 500 give "120/500". Without a
    /// ResOutputBuilding component the stored part is empty ("/500"). A missing row returns only
    /// the stored count.
    /// </summary>
    private string GetCapacityStr(int id, int base_level)
    {
        string str = string.Empty;
        ResOutputBuilding rob = null;

        if (m_currentBuilding != null)
        {

            if ((rob = m_currentBuilding.GetActorComponent<ResOutputBuilding>()) != null)
            {
            str += rob.m_resourceCount;
            }
        }
        int cfgId = TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(id, base_level);

        ResResOutput tech_buff = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(cfgId);
        if (tech_buff == null)
        {
            Debug.LogError("ResResOutput.xls doesn't have id = " + cfgId);
            return str;
        }
        return str + "/" + tech_buff.capacity;
    }

    private string GetSpeedStr(int id, int base_level)
    {
        int cfgId = TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(id, base_level);

        ResResOutput tech_buff = (ResResOutput)TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(cfgId);
        if (tech_buff == null)
        {
            Debug.LogError("ResResOutput.xls doesn't have id = " + cfgId);
            return string.Empty;
        }
        // Speed is scaled by 1 plus the decoration buff for this building type and then rounded.
        // Example: 60 with a 0.25 buff gives 75.
        float speed = tech_buff.speed * (1 + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(GetPropertyType(m_build_info.ID)));
        speed = Mathf.RoundToInt(speed);
        return speed.ToString();
    }

    /// <summary>
    /// Maps shop ids 10, 11 and 12 to buff property types 1, 2 and 3; any other id gives 0.
    /// </summary>
    private int GetPropertyType(int id)
    {
        switch (id)
        {
            case 10:
                return 1;
            case 11:
                return 2;
            case 12:
                return 3;
            default:
                return 0;
        }
    }
}
