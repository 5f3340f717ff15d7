/*
 * Shows the material store's info window, built on BuildingWindowBase and reading the inherited
 * m_data, m_build_info and m_currentBuilding. On open it loads the store row for the building's
 * current level and fills the description and up to three resource slots. Each slot shows the
 * item's name and icon, the bag's amount against the capacity summed over every store with the
 * same config ID, and the global collection speed boosted by a decoration buff. The upgrade button
 * opens the upgrade window and passes this building to it.
 */
using UnityEngine;
using System.Collections.Generic;
using zenrelin;
public class HandleMaterialStoreWindow : BuildingWindowBase
{
    /// <summary>
    /// Despite its name, this holds the store row for the current level, not the next one.
    /// </summary>
    ResMaterialStore m_upgrade_info;

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        InitWindowdetail();  

        
    }

    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);

        
    }

    protected override void OnClickUpgrade(Transform trans)
    {
        base.OnClickUpgrade(trans);

        TCoreSystem<UISys>.Instance.OpenWindow("cangku/MaterialStore_upgrade_window",true,UILayer.Dynamic,m_currentBuilding);
    }

    protected override void InitWindowdetail()
    {
        // The base setup runs first, because InitData reads the inherited m_data.
        base.InitWindowdetail();
        InitData();
        InitBuildingInfo();
        InitCapacitys(transform.Find("panelRight/resource"));
    }

    private void InitData()
    {
        m_upgrade_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResMaterialStoreList>(m_data.Level) as ResMaterialStore;
    }

    private void InitBuildingInfo()
    {
        // When either row is missing, it logs which table lacks the ID and skips setting the
        // description.
        if (m_build_info == null || m_upgrade_info == null)
        {
            if(m_build_info == null )
            {
                Debug.LogError("BuildingShop.xls doesn't have ID " + m_data.Config.ID);
            }
            else
            {
                Debug.LogError("ResResOutput.xls doesn't have ID " + TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID,m_data.Level));
            }
            return;
        }

        SetLabel(transform.Find("panelRight/description/Text"), TextData.GetText(201801));
    }
    void InitCapacitys(Transform trans)
    {
        // Slots are named resource1 to resource3; slots with no matching capacity entry are
        // hidden.
        for (int i = 0; i < 3; i++)
        {
            if (m_upgrade_info.capacity.Count > i)
                InitSingleCapacity(trans.Find("resource" + (i + 1)), m_upgrade_info.capacity[i]);
            else
                SetActive(trans.Find("resource" + (i + 1)), false);
        }
    }

    void InitSingleCapacity(Transform trans, ResCost capacity)
    {
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(capacity.id) as ResItem;
        SetLabel(trans.Find("title/name"), item.name);
        LoadIcon(trans.Find("icon/ico"), "ResourceItem/", item.icon);

        int totalcapacity = 0;
        // Example: two stores with capacities 500 and 800 give 1300, and a bag amount of 650 gives
        // a half-filled bar labelled "650/1300".
        int num = CalculateMaterialNumInThisBuilding(capacity.id, capacity.num,ref totalcapacity);
        trans.Find("capacity/progressbar").GetComponent<UnityEngine.UI.Image>().fillAmount = (float)num /  (float)totalcapacity;
        SetLabel(trans.Find("capacity/label"), num.ToString() + "/" + totalcapacity.ToString());

        // Speed is the global output times one plus the buff, e.g. 120 with a 0.25 buff shows
        // "150/h".
        SetLabel(trans.Find("icon/speed"), (GetGlobalCollectSpeed(capacity.id) * (1 + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(GetDecorationPropertyType(capacity.id)))) + "/h");
    }

    private int GetDecorationPropertyType(int id)
    {
        // Maps an item ID to the property type passed to GetDecorationBuff; any other ID maps to
        // 0.
        switch(id)
        {
            case 10003: return 1;
            case 10002: return 2;
            case 10001: return 3;


            default: return 0;
        }
    }

    private int CalculateMaterialNumInThisBuilding(int item_id, int cur_capacity,ref int totalcapacity)
    {
        float num = TCoreSystem<BagSys>.Instance.GetItemNumByID(item_id);

        List<Building> bs = TCoreSystem<BuildingSys>.Instance.GetExistingBuildingsByCfgId(m_currentBuilding.Config.ID);
        // Returns 0 with totalcapacity left at 0 when no store with this config ID exists.
        if (bs == null)
        {
            return 0;
        }
        if (bs.Count <= 0)
        {
            return 0;
        }
        int total_capacity = 0;
        for (int i=0; i < bs.Count; i++)
        {
            total_capacity += GetCapacityNumByBuildingLvAndItemID(bs[i].Info.Level,item_id);
        }
       
        totalcapacity = total_capacity;
        if (total_capacity <=0)
        {
            // With no capacity anywhere, the total is set to int.MaxValue and 0 is returned, so
            // the bar fill is 0 instead of a division by zero.
            totalcapacity = int.MaxValue;
            return 0;
        }
        // The amount is the bag's whole count of the item, not a per-building share.
        return (int)num;


    }

    private int GetCapacityNumByBuildingLvAndItemID(int building_level,int item_id)
    {
        // Store rows are keyed by level; the result is 0 if the level row or the item is missing.
        ResMaterialStore res_mat = TCoreSystem<TableLoader>.Instance.GetEntry<ResMaterialStoreList>(building_level) as ResMaterialStore;
        if(null ==  res_mat )
        {
            return 0;
        }

        for (int i = 0; i < res_mat.capacity.Count; i++)
        {
            if(item_id == res_mat.capacity[i].id)
            {
                return res_mat.capacity[i].num;
            }
        }
        return 0;
    }

    private int GetGlobalCollectSpeed(int item_id)
    {
        // Generates the output-table map keyed by itemid before looking up the output row for this
        // item; with no row, speed is 0.
        TCoreSystem<TableLoader>.Instance.GenMap<ResResOutputList>("ResId_Map_Building", "itemid");
        ResResOutput ro_cfg = TCoreSystem<TableLoader>.Instance.GetEntryFromMap("ResId_Map_Building", item_id) as ResResOutput;
        if (ro_cfg == null)
        {
            return 0;
        }

        // Integer division drops the last three digits of the output row ID, e.g. 12003 gives
        // building config ID 12.
        List<Building> bs = TCoreSystem<BuildingSys>.Instance.GetExistingBuildingsByCfgId(ro_cfg.ID / 1000);
        int total_speed = 0;
        if (bs.Count <= 0)
        {
            return total_speed;
        }

        ResOutputBuilding row ;
        ResResOutput cfg;
        for (int i = 0; i < bs.Count; i++)
        {
            // Buildings without an output component or current config add nothing to the total.
            row = bs[i].GetActorComponent<ResOutputBuilding>();
            if (row != null)
            {
                cfg = row.GetCurrentConfig();
                total_speed += cfg != null ? cfg.speed : 0;
            }
        }
        return total_speed;
    }
}
