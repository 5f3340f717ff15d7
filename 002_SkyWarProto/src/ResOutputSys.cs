/*
 * Tracks resource production per building and storage capacity per resource id. InitWithData
 * indexes the server's BuildingMakeInfo by building uid and subscribes to the Production manager's
 * add and update events; it must run before GetInfo, which uses the dictionaries it creates.
 * GetInfo builds a ResOutputInfo per building on demand, seeding its ResourceCalculator from saved
 * server data when present, or from zero at the current time otherwise. Update pushes
 * re-initialise the calculator and apply the output row for the building's current level. Capacity
 * is a separate running total, raised only by AddResourceCapacity and emptied by Clear.
 */
using System.Collections.Generic;
using UnityEngine;
using zenrelin;
using SkyWarProto;

[RegisterSystem(typeof(ResOutputSys))]
public class ResOutputSys : TCoreSystem<ResOutputSys>
{
    /// <summary>
    /// Keyed by building uid; the driven-data events match the info's Id against these entries.
    /// </summary>
    private Dictionary<int, ResOutputInfo> m_infoDict;
    private Dictionary<int, int> m_resourceCapacity = new Dictionary<int, int>();

    public void InitWithData(List<BuildingMakeInfo> dataList)
    {
        if (dataList == null)
        {
            Debug.Log("BuildingMakeInfo is null");
            return;
        }

        m_rawInitDataDict = new Dictionary<int, BuildingMakeInfo>();
        for (int i = 0; i < dataList.Count; i++)
        {
            var make_info = dataList[i];
            // Dictionary.Add throws if a building uid appears twice in the list.
            m_rawInitDataDict.Add(make_info.iUidBuilding, make_info);
        }

        m_infoDict = new Dictionary<int, ResOutputInfo>(10);
        m_resOutputMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<ResOutputMgr>(DrivenDataType.Production);
        m_resOutputMgr.onAddData += OnResOutputAdd;
        m_resOutputMgr.onUpdateData += OnResOutputUpdate;
    }

    /// <summary>
    /// Only the base count of an existing local entry changes; buildings not yet requested through
    /// GetInfo ignore the push.
    /// </summary>
    void OnResOutputAdd(ResOutputInfo info)
    {
        ResOutputInfo tmp;
        if (m_infoDict.TryGetValue(info.Id, out tmp))
        {
            tmp.Calculator.SetBaseNum(info.InitialCount);
        }
    }

    void OnResOutputUpdate(ResOutputInfo info)
    {
        ResOutputInfo tmp;
        if (m_infoDict.TryGetValue(info.Id, out tmp))
        {
            tmp.Calculator.Init(info.InitialCount, info.StartTime);
            // The building's level now (an upgrade's end is pushed this way): its output row.
            BuildingInfo building = TCoreSystem<BuildingSys>.Instance.GetBuildingInfo(info.Id);
            var config = tmp.ResourceConfig = GetCurrentConfig(building.Config.ID, building.Level);
            // Example: speed 360 with a decoration buff of 0.5 gives 360 × 1.5 / 3600 = 0.15.
            tmp.Calculator.Upgrade(config.speed * (1f + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(GetDecorationPropertyType(building.Config.ID))) / 3600, config.capacity);    //每秒速度   
        }      
    }


    /// <summary>
    /// Maps building config ids 10, 11 and 12 to decoration property types 1 to 3 for
    /// GetDecorationBuff; any other id gives 0.
    /// </summary>
    int GetDecorationPropertyType(int id)
    {
        switch (id)
        {
            case 10: return 1;
            case 11: return 2;
            case 12: return 3;
            default: return 0;
        }
    }

    ResOutputMgr m_resOutputMgr;

    Dictionary<int, BuildingMakeInfo> m_rawInitDataDict;

    public ResOutputInfo GetInfo(int buildingId, int buildingCfgId, int level, bool createIfNotExist)
    {
        ResOutputInfo info = null;
        // Only a missing entry with createIfNotExist set is built and cached; otherwise a miss is
        // logged and null is returned.
        if (!m_infoDict.TryGetValue(buildingId, out info))
        {
            if (createIfNotExist)
            {
                info = CreateAndInitInfo(buildingId, buildingCfgId, level);
                m_infoDict[buildingId] = info;
            }
            else
            {
                Debug.LogError("cannot find a info for buildingId:" + buildingId);
            }
        }

        return info;
    }

    private ResOutputInfo CreateAndInitInfo(int bid, int buildingCfgId, int level)
    {
        ResOutputInfo info = new ResOutputInfo();
        info.BuildingID = bid;
        BuildingMakeInfo make_info = null;
        // Saved server data, when present, takes precedence over starting from zero.
        if (m_rawInitDataDict.TryGetValue(bid, out make_info))
        {
            InitInfo(info, buildingCfgId, level, make_info);
        }
        else
        {
            InitInfoFromEmptyData(info, buildingCfgId, level);
        }
        return info;
    }

    private void InitInfoFromEmptyData(ResOutputInfo info, int buildingCfgId, int level)
    {
        Debug.Log("new building, create init info from now");
        info.ResourceCount = 0;
        // A building with no saved data starts empty at the current server time.
        info.LastPickTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        if (info.Calculator != null)
        {
            info.Calculator.Reset();
        }

        ResResOutput outputResource = GetCurrentConfig(buildingCfgId, level);
        info.ResourceConfig = outputResource;

        var calculator = new ResourceCalculator(outputResource.itemid, outputResource.speed * (1f + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(GetDecorationPropertyType(buildingCfgId))) / 3600, outputResource.capacity);
        calculator.Init(0, info.LastPickTime);
        info.Calculator = calculator;
    }

    private void InitInfo(ResOutputInfo info, int buildingCfgId,int level, BuildingMakeInfo make_info)
    {
    
        // Count and start time come from the server so production resumes where it stopped.
        info.ResourceCount = make_info.iResourceCount;
        info.LastPickTime = make_info.uiTimeMakeStart;
        if (info.Calculator != null)
        {
            info.Calculator.Reset();
        }

        ResResOutput outputResource = GetCurrentConfig(buildingCfgId, level);
        info.ResourceConfig = outputResource;
        var shopConfig = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(buildingCfgId) as ResBuildingShop;       

        var calculator = new ResourceCalculator(outputResource.itemid, outputResource.speed * (1f + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(GetDecorationPropertyType(buildingCfgId))) / 3600, outputResource.capacity);
        calculator.Init(make_info.iResourceCount, make_info.uiTimeMakeStart);
        info.Calculator = calculator;
    }

    ResResOutput GetCurrentConfig(int buildingCfgId, int level)
    {

        // Example: config 12 at level 3 gives key 12003; levels 0 to 999 keep the keys distinct.
        var tableId = buildingCfgId * 1000 + level;
        ResResOutput outputResource = TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(tableId) as ResResOutput;
        return outputResource;
    }

    /// <summary>
    /// Adds every capacity entry in the store row for this level on top of the existing totals;
    /// calling it twice for the same level adds twice.
    /// </summary>
    public void AddResourceCapacity(int level)
    {
        var data = (zenrelin.ResMaterialStore)TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResMaterialStoreList>(level);
        for (int i = 0; i < data.capacity.Count; i++)
        {
            var item = data.capacity[i];
            if (m_resourceCapacity.ContainsKey(item.id))
            {
                m_resourceCapacity[item.id] += item.num;
            }
            else
            {
                m_resourceCapacity.Add(item.id, item.num);
            }
        }
    }

    public void AddResourceCapacity(int resId,int num)
    {
        if(m_resourceCapacity.ContainsKey(resId))
        {
            m_resourceCapacity[resId] += num;
        }
        else
        {
            m_resourceCapacity.Add(resId, num);
        }
    }

    public int GetResourceCapacity(int resId)
    {
        // Resources with no recorded capacity report 0.
        if(m_resourceCapacity.ContainsKey(resId))
        {
            return m_resourceCapacity[resId];
        }
        return 0;        
    }

    public void Clear()
    {
        // Only the capacity totals are reset; production entries are kept.
        m_resourceCapacity.Clear();
    }

}
