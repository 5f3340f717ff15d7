// Stand-in for the game server (not the server): one role's state, kept in memory and changed only
// by the requests the server answers. The lists hold the game's own message types, so what the
// client is sent is this state as it stands.
using System;
using System.Collections.Generic;
using SkyWarProto;

public class RoleState
{
    public readonly uint Uid;
    public string Name;
    public int Level = 1;
    public int Exp;
    public int CompleteGateID;
    public uint ChangeNameTimes;

    /// <summary>Index i is the currency item 10000 + i (BagSys.InitCurrency): 0 gold, 1 diamond.</summary>
    public readonly List<int> Money = new List<int> { 5000, 100 };
    public readonly List<MapBuilding> Buildings = new List<MapBuilding>();
    public readonly List<BuildingMakeInfo> BuildingMakeInfos = new List<BuildingMakeInfo>();
    public readonly List<GoodInfo> Goods = new List<GoodInfo>();
    public readonly List<EquipMakeInfo> EquipMakeInfos = new List<EquipMakeInfo>();
    public readonly List<HeroInfo> Heroes = new List<HeroInfo>();
    public readonly List<HeroEquipInfo> HeroEquips = new List<HeroEquipInfo>();
    public readonly List<TroopsInfo> Troops = new List<TroopsInfo>();
    public readonly List<OrderUnit> Orders = new List<OrderUnit>();
    public readonly List<DemandUnit> Demands = new List<DemandUnit>();
    public uint NextNewOrderTime;
    public uint NextOrderSubmitTime;
    public uint NextOrderRefreshTime;
    public uint NextDemandUpdateTime;

    private readonly HashSet<DateTime> m_loginDays = new HashSet<DateTime>();
    private int m_lastBuildingSerial;

    /// <summary>A new role owns its home base, in the middle of the map.</summary>
    public RoleState(uint uid, string name)
    {
        Uid = uid;
        Name = name;
        AddBuilding((int)BuildingID.HomeBase, 0, 0);
    }

    /// <summary>A building uid ends in its config id (MapBuilding_Ext.GetBuildingCfgID): serial * 1000 + cfgID.</summary>
    public MapBuilding AddBuilding(int cfgID, int x, int y)
    {
        MapBuilding building = new MapBuilding();
        building.iUidBuilding = ++m_lastBuildingSerial * 1000 + cfgID;
        building.iLevel = 1;
        building.iX = x;
        building.iY = y;
        Buildings.Add(building);
        return building;
    }

    /// <summary>Records a login and returns on how many different days the role has logged in.</summary>
    public int OnLogin(DateTime now)
    {
        m_loginDays.Add(now.Date);
        return m_loginDays.Count;
    }
}
