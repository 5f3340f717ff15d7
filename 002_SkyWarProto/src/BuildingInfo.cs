/*
 * Holds one building's server state on the client. InitWithData copies the UID, config ID, level,
 * grid position and upgrade start time from a MapBuilding. The shop and upgrade config rows are
 * looked up from the table loader on demand and cached. Upgrade state is derived from
 * UpgradeStartTime, where 0 means no upgrade is running.
 */
using UnityEngine;
using zenrelin;
using SkyWarProto;
//建筑信息，有关建筑在服务器端的信息
//客户端显示特定的信息
//玩家操作特定的信息，把信息放在这个类里面
public class BuildingInfo : BaseDrivenDataModel {


    private int m_configId = 0;
    private ResBuildingShop m_config;
    public ResBuildingShop Config
    {
        get
        {
            // Loaded on first read. If the lookup fails, m_config stays null, so the lookup and
            // the error log repeat on every read. The setter reads value.ID, so it needs a
            // non-null row.
            if (m_config == null)
            {
                m_config = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(m_configId) as ResBuildingShop;
                if(m_config == null)
                {
                    Debug.LogError("config is null, cfgId:" + m_configId);
                }
            }
            return m_config;
        }
        set {
            m_config = value;
            m_configId = value.ID;
        }
    }
    public void InitWithData(MapBuilding d)
    {
        Id = d.iUidBuilding;
        // Only the ID changes here, so a Config row cached earlier is still returned.
        m_configId = d.GetBuildingCfgID();
        Level = d.iLevel;
        Position = new IntVector2(d.iX, d.iY);
        UpgradeStartTime = d.uiTimeUpdateStart;
    }

    private int m_level;
    public int Level
    {
        get
        {
            return m_level;
        }
        set
        {
            m_level = value;
            // Level is mirrored into the attribute store under uLevel.
            m_attributes.SetIntAttribute((int)BuildingPropNames.uLevel, value);
        }
    }

    /// <summary>
    /// 建筑位置
    /// </summary>
    /// <value></value>
    public IntVector2 Position
    {
        get;
        set;
    }

    public override void InitFromAttributes()
    {
    }

    public uint WorkFinishTime { get; set; }

    public uint WorkStartTime { get; set; }

    public uint UpgradeStartTime { get; set; }

    /// <summary>
    /// 有建筑已经回收
    /// </summary>
    /// <value></value>
    public bool IsRecycled
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否正在升级中
    /// </summary>
    /// <value></value>
    public bool IsUpgrading
    {
        get
        {
            return UpgradeStartTime != 0;
        }
    }

    /// <summary>
    /// 能够用免费升级时间完成升级
    /// </summary>
    /// <value></value>
    public bool CanFreeUpgrade
    {
        get
        {
            if (IsUpgrading == false)
            {
                return false;
            }
            uint curTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            Debug.Log("Upgrade Time:" + UpgradeStartTime);
            Debug.Log("Current Time:" + curTime);
            // With upgrade_time 600, a start at 1000 and now 1450, the remaining time is 600 - 450
            // = 150. The result is true if 150 is at or below the free-upgrade time.
            int timeRemain = GetUpgradeConfig().upgrade_time - (int)(curTime - UpgradeStartTime);

            return (timeRemain <= GameUtils.GetFreeUpgradeTime());
        }
    }


    private ResBuildingUpgrade m_upgradeCfg;
    private int m_currUpgradeCfgLevel;
    public  ResBuildingUpgrade GetUpgradeConfig()
    {
        // m_currUpgradeCfgLevel is never assigned in this class, so for any Level other than 0 the
        // row is fetched again on every call.
        if(m_upgradeCfg == null || m_currUpgradeCfgLevel != Level)
        {
            m_upgradeCfg = (ResBuildingUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(Config.ID, Level));
        }
        return m_upgradeCfg;
    }

}
