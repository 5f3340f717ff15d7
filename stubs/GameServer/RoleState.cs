// Stand-in for the game server (not the server): one role's state, kept in memory and changed only
// by the requests the server answers. The lists hold the game's own message types, so what the
// client is sent is this state as it stands. A hero's attributes are the ones the client shows: the
// game's own Hero model computes them (ClientHero), and a hero joins with full health and stamina.
using System;
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public class RoleState
{
    public readonly uint Uid;
    public string Name;
    public int Level = 1;
    public int Exp;
    public int CompleteGateID;
    public uint ChangeNameTimes;

    /// <summary>Index i is the currency item 10000 + i (BagSys.InitCurrency): 0 coin, 1 oil, 20 diamond (GameServer.DiamondItem).</summary>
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
    /// <summary>The role's mails in the order they came (GameServer.Mail).</summary>
    public readonly List<CSMailContent> Mails = new List<CSMailContent>();
    /// <summary>The hero recruit draws by type (HeroRecruitSys.RecruitType), filled at the first info request.</summary>
    public readonly List<RecruitInfo> Recruits = new List<RecruitInfo>();
    /// <summary>How many orders were made for the role (GameServer.Order); the next one is made from this count.</summary>
    public int MadeOrders;
    /// <summary>How many hero demands were made for the role (GameServer.Order).</summary>
    public int MadeDemands;
    /// <summary>One entry per diamond package bought: its ResDiamond ID and how often.</summary>
    public readonly List<Charge> Charges = new List<Charge>();
    /// <summary>The trade job: the role's stalls at the auction and how many stalls it bought.</summary>
    public readonly List<AuctionInfo> Stalls = new List<AuctionInfo>();
    public int BoughtStalls;
    /// <summary>The role's city on the world map; placed at its first login (GameServer.CityInfo).</summary>
    public BMCityBase City;
    /// <summary>The role's latest link on the game port (set at login): the world map's news (a battle report) is pushed there.</summary>
    public ClientSession GameLink;
    public uint NextNewOrderTime;
    public uint NextOrderSubmitTime;
    public uint NextOrderRefreshTime;
    /// <summary>A new role's hero demands are due at once: the client asks for them (441) after login.</summary>
    public uint NextDemandUpdateTime = 1;
    /// <summary>When each hero (by config id) whose demand was met or refused comes back with a new one.</summary>
    public readonly Dictionary<int, uint> DemandHeroBackTime = new Dictionary<int, uint>();

    private readonly HashSet<DateTime> m_loginDays = new HashSet<DateTime>();
    private int m_lastBuildingSerial;

    /// <summary>A new role owns its home base, in the middle of the map.</summary>
    public RoleState(uint uid, string name)
    {
        Uid = uid;
        Name = name;
        AddBuilding((int)BuildingID.HomeBase, 0, 0);
        // The troop jobs: a level 2 command centre (two troops, ResBuildingCAOCList), four heroes
        // outside the recruit pools (ResHeroList 104-107), two of them in the first troop; a hero's uid is
        // its config id (GameServer.AddHero).
        AddBuilding((int)BuildingID.CommandCenter, 12, 0).iLevel = 2;
        for (int i = 0; i < 4; i++)
        {
            AddHero(104 + i);
        }
        Troops.Add(new TroopsInfo { iUidTroops = 0, aiUidHero = new List<int> { 104, 105, 0, 0, 0, 0 }, iUidHeroRef = 6 });
        Troops.Add(new TroopsInfo { iUidTroops = 1, aiUidHero = new List<int> { 0, 0, 0, 0, 0, 0 }, iUidHeroRef = 6 });
        // The equipment jobs: a weapon factory, an equipment store, a warehouse, steel plates for two makes and a rifle.
        BuildingMakeInfos.Add(new BuildingMakeInfo { iUidBuilding = AddBuilding(2, 4, 0).iUidBuilding });
        AddBuilding((int)BuildingID.Gongzuowu, 8, 0);
        AddBuilding(16, 24, 0);
        Goods.Add(new GoodInfo { iUidGood = 20002, iCfgID = 20002, iCount = 4 });
        Goods.Add(new GoodInfo { iUidGood = 100101, iCfgID = 100101, iCount = 1 });
        // The hero and order jobs: a recruit office, an order office and hero souls for two star-ups.
        AddBuilding((int)BuildingID.zhaomuchu, 16, 0);
        AddBuilding((int)BuildingID.zhihuichu, 20, 0);
        Goods.Add(new GoodInfo { iUidGood = 20003, iCfgID = 20003, iCount = 20 });
        // The item job: a wounded hero outside the troops and potions for it (ResItemList 10030-10033).
        Heroes[3].iHP = 40;
        Goods.Add(new GoodInfo { iUidGood = 10030, iCfgID = 10030, iCount = 2 });
        Goods.Add(new GoodInfo { iUidGood = 10031, iCfgID = 10031, iCount = 1 });
    }

    /// <summary>A hero joins at level 1 and its config's star, with full health (its Health, the HP max) and full stamina.
    /// One hero per config (HeroSys indexes both), so the uid is the config id, as the wake-up window reads it.</summary>
    public HeroInfo AddHero(int cfgID)
    {
        HeroInfo hero = new HeroInfo { iUidHero = cfgID, iCfgID = cfgID, iLevel = 1 };
        hero.iStarLevel = ((ResHero)TableLoader.Instance.GetEntry<ResHeroList>(cfgID)).Star;
        hero.iHP = hero.iHPMax = ClientHero(hero).m_hero_attr.m_total_value.Health;
        hero.iVIT = ConstantData.GetValue(ConstantSystem.TYPE.HERO_VIT_MAX);
        Heroes.Add(hero);
        return hero;
    }

    /// <summary>The hero as the client models it: the game's Hero from its config, level and star, with the equipment
    /// of its chosen set added as Hero.UpdateEquipsAttr adds it (health, speed and load; the suit ratio from
    /// ResEquipSuitList at the lowest quality once enough are worn). Its HP is the stored one, without regeneration.</summary>
    public Hero ClientHero(HeroInfo info)
    {
        Hero hero = new Hero(info);
        HeroEquipInfo equips = HeroEquips.Find(e => e.iUidHero == info.iUidHero);
        if (equips == null)
        {
            return hero;
        }
        HeroAttribute worn = new HeroAttribute();
        int count = 0, lowest = int.MaxValue;
        foreach (EquipGrooveInfo groove in equips.iSelContainerID == 0 ? equips.astGrooveList : equips.astGrooveList2)
        {
            // An equipment's uid is its config id (GameServer.AddItem).
            ResEquipment equip = TableLoader.Instance.GetEntry<ResEquipmentList>(groove.iUidEquip) as ResEquipment;
            if (equip != null)
            {
                worn.Health += equip.health;
                worn.Speed += equip.speed;
                worn.Load += equip.load;
                lowest = Math.Min(lowest, equip.qualityID);
                count++;
            }
        }
        hero.m_hero_attr.m_equip_base_attr = worn;
        ResEquipSuit suit = count < ConstantData.GetValue(ConstantSystem.TYPE.HERO_SUIT_MATCH) ? null
            : TableLoader.Instance.GetEntry<ResEquipSuitList>(lowest) as ResEquipSuit;
        if (suit != null)
        {
            hero.m_hero_attr.m_equip_suit_ratio = suit.Properties * 0.001f;
        }
        return hero;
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
