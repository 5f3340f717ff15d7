// Stand-in for the game server (not the server): the world map job. The map (100 x 100 tiles,
// ResConstant 10701) holds a few cities of other lords, the mines and each role's own city, which
// gets the free tile nearest the middle, with free neighbours, at the role's first login (its city
// info 452 is pushed at each login on the game port and answers 451) and shows the role's power
// (GameServer.Ranking). On the world-map port: entering or looking at a point (465) pushes the cities and mines around it as
// objects (170: type 14 city, 18 mine); moving the city (453) onto a free tile pays its cost and is
// told with 454, onto a taken or outside tile it is refused (8); spying (457 -> 458) answers the
// city's snapshot (a mine query: the mine's stock); the army info (469 -> 470) lists the role's
// troops on the map. A troop sent out (459 -> 460: to a city or a mine) marches from the role's city
// at the troop's speed as the client computes it (the game's Troop of its heroes: the slowest hero's
// Speed), taking the time the troop picker shows (the distance in metres over the speed, rounded),
// shown as a troop object (15) with its troop's map state (7, attr 7008) and a track entry (20); at
// a city it fights the guards (GameServer.Pve's battle; the report mailed to the attacker and, for a
// role's city, to the defender, GameServer.Mail) and turns back, at a free mine it digs (the mine
// becomes the city's) until recalled (461 -> 462), and back home the dug amount is added to the role:
// what the mine's collect window shows, the mine's speed (per hour) times the time dug, rounded, up
// to the troop's load and the mine's stock.
// Protection (the stand-in's own rule): a new city is protected for ProtectionTime from its making
// (452's uiABStartTime/uiABTime, the city object's 14006/14007); a protected city is not spied on
// or attacked (the client shows it "Protected"), and a protected role that spies on a city or
// attacks a city or another's mine ends its own protection, told by the own city object (170).
using System.Collections.Generic;
using System.Threading;
using SkyWarProto;
using UnityEngine;

public partial class GameServer
{
    private const int ObjCity = 14, ObjMine = 18;
    private const int TextInvalidCoordinate = 202032, TextProtected = 202005;
    /// <summary>How long a new city is protected, in seconds.</summary>
    private const uint ProtectionTime = 24 * 3600;

    /// <summary>A city on the map: another lord's (Role null, with its own name and stock) or a role's.</summary>
    private class MapCity
    {
        public BMCityBase Base;
        public string Name;
        public RoleState Role;
        public List<int> Money;
        /// <summary>Another lord's guards: ResHeroList heroes at GuardLevel.</summary>
        public int[] Guards;
        public int GuardLevel;
    }

    private class MapMine
    {
        public int Id, CfgID, X, Y, OwnerCity;
    }

    private static readonly List<MapCity> s_cities = new List<MapCity>
    {
        OtherLord(900001, "Iron Lord", 50, 50, 3200, new List<int> { 2400, 800, 0, 300 }, new[] { 101, 102, 103 }, 2),
        OtherLord(900002, "Sky Baron", 46, 53, 1800, new List<int> { 900, 120, 40, 0 }, new[] { 106 }, 1),
    };

    private static readonly List<MapMine> s_mines = new List<MapMine>
    {
        new MapMine { Id = 800001, CfgID = 1, X = 53, Y = 52 },
        new MapMine { Id = 800002, CfgID = 1, X = 47, Y = 47 },
    };

    private static MapCity OtherLord(int id, string name, int x, int y, int power, List<int> money, int[] guards, int guardLevel)
    {
        MapCity city = new MapCity { Base = new BMCityBase(), Name = name, Money = money, Guards = guards, GuardLevel = guardLevel };
        city.Base.iUidCity = id;
        city.Base.iTotalPower = power;
        city.Base.stPos.ix = x;
        city.Base.stPos.iy = y;
        return city;
    }

    private static int WorldSize()
    {
        return ConstantData.GetValue(10701);
    }

    /// <summary>Whether a city or mine stands in the square of that side from (x, y).</summary>
    private static bool IsTaken(int x, int y, int side)
    {
        return s_cities.Exists(c => c.Base.stPos.ix >= x && c.Base.stPos.ix < x + side && c.Base.stPos.iy >= y && c.Base.stPos.iy < y + side)
            || s_mines.Exists(m => m.X >= x && m.X < x + side && m.Y >= y && m.Y < y + side);
    }

    /// <summary>The role's city; a new one takes the tile nearest the map's middle whose neighbours are free too (cities do not touch).</summary>
    private static MapCity CityOf(RoleState role)
    {
        if (role.City == null)
        {
            role.City = new BMCityBase();
            role.City.iUidCity = (int)role.Uid;
            role.City.uiABStartTime = Now();
            role.City.uiABTime = ProtectionTime;
            int size = WorldSize(), middle = size / 2, best = int.MaxValue;
            for (int x = 1; x < size; x++)
            {
                for (int y = 1; y < size; y++)
                {
                    int distance = (x - middle) * (x - middle) + (y - middle) * (y - middle);
                    if (distance < best && !IsTaken(x - 1, y - 1, 3))
                    {
                        best = distance;
                        role.City.stPos.ix = x;
                        role.City.stPos.iy = y;
                    }
                }
            }
            s_cities.Add(new MapCity { Base = role.City, Role = role });
        }
        return s_cities.Find(c => c.Role == role);
    }

    private static bool IsProtected(MapCity city)
    {
        return Now() < city.Base.uiABStartTime + city.Base.uiABTime;
    }

    /// <summary>A protected role that spies or attacks loses its protection; its own city object tells the client.</summary>
    private void EndProtection(ClientSession session, RoleState role)
    {
        MapCity city = CityOf(role);
        if (!IsProtected(city))
        {
            return;
        }
        city.Base.uiABStartTime = city.Base.uiABTime = 0;
        CSMsg msg = NewMsg(170, role.Uid);
        msg.stBody.stUpdateGameObjeRsp.astobjUpdate.Add(CityObject(city));
        Log("protection of " + role.Uid + " ended");
        session.Send(msg);
    }

    [MsgHandler(451)]
    private void OnCityInfo(ClientSession session, CSMsg req)
    {
        if (session.Role == null)
        {
            return;
        }
        session.Send(CityInfo(session.Role));
    }

    /// <summary>The role's city (452): the reply to 451, and pushed at login, where WorldSys keeps it and logs in to the world map.</summary>
    private CSMsg CityInfo(RoleState role)
    {
        BMCityBase city = CityOf(role).Base;
        CSMsg msg = NewMsg(452, role.Uid);
        msg.stBody.stBMGetCityInfoRsp.stCityBase = city;
        Log("city of " + role.Uid + " at (" + city.stPos.ix + "," + city.stPos.iy + ")");
        return msg;
    }

    [MsgHandler((int)MsgType.MSGTYPE_CS_ENTERBIGMAP_NC)]
    private void OnEnterBigMap(ClientSession session, CSMsg req)
    {
        CSEnterBigMapNC2S body = req.stBody.stEnterBigMapNC2S;
        if (session.Role == null || body.iBEnter != 1)
        {
            Log("left the map: " + req.stHead.uiUid);
            return;
        }
        // The client keeps the objects within 50 tiles of its view (MapObjectsLoader.ExtraLoadExtend).
        int x = body.stPoint.ix, y = body.stPoint.iy, extent = 50;
        CityOf(session.Role);
        CSMsg msg = NewMsg(170, session.Role.Uid);
        List<GameObjInfo> objs = msg.stBody.stUpdateGameObjeRsp.astobjUpdate;
        foreach (MapCity city in s_cities)
        {
            if (System.Math.Abs(city.Base.stPos.ix - x) <= extent && System.Math.Abs(city.Base.stPos.iy - y) <= extent)
            {
                objs.Add(CityObject(city));
            }
        }
        foreach (MapMine mine in s_mines)
        {
            if (System.Math.Abs(mine.X - x) <= extent && System.Math.Abs(mine.Y - y) <= extent)
            {
                objs.Add(MineObject(mine));
            }
        }
        Log("map view of " + session.Role.Uid + " at (" + x + "," + y + "): " + objs.Count + " object(s)");
        session.Send(msg);
    }

    [MsgHandler(453)]
    private void OnMoveCity(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        if (role == null)
        {
            return;
        }
        BMPoint to = req.stBody.stBMMoveCityNC2S.stPoint;
        BMCityBase city = CityOf(role).Base;
        int costItem = ConstantData.GetValue(10705);
        int cost = System.Math.Min(ConstantData.GetValue(10706) + ConstantData.GetValue(10707) * city.iMoveCityCount, ConstantData.GetValue(10720));
        if (to.ix < 0 || to.iy < 0 || to.ix > WorldSize() || to.iy > WorldSize() || IsTaken(to.ix, to.iy, 1))
        {
            Refuse(session, role, TextInvalidCoordinate, "move city of " + role.Uid + " to (" + to.ix + "," + to.iy + "): tile taken or off the map");
            return;
        }
        if (ItemCount(role, costItem) < cost)
        {
            Refuse(session, role, TextInvalidCoordinate, "move city of " + role.Uid + ": " + cost + " of " + costItem + " needed");
            return;
        }
        AddGood(session, role, costItem, -cost);
        city.stPos.ix = to.ix;
        city.stPos.iy = to.iy;
        city.iMoveCityCount++;
        city.uiTimeLastMoveCity = Now();

        CSMsg msg = NewMsg(454, role.Uid);
        CSBMMoveCityNS2C body = msg.stBody.stBMMoveCityNS2C;
        body.stPoint.ix = to.ix;
        body.stPoint.iy = to.iy;
        body.uiTimeLastMoveCity = city.uiTimeLastMoveCity;
        body.iMoveCityCount = city.iMoveCityCount;
        Log("moved city of " + role.Uid + " to (" + to.ix + "," + to.iy + ") for " + cost);
        session.Send(msg);
    }

    /// <summary>A city spy answers the city's snapshot (unit type: city); a mine query its mine.</summary>
    [MsgHandler(457)]
    private void OnSpy(ClientSession session, CSMsg req)
    {
        CSBMSpyOnNC2S body = req.stBody.stBMSpyOnNC2S;
        CSMsg rsp = NewReply(req);
        CSBMSpyOnNS2C rspBody = rsp.stBody.stBMSpyOnNS2C;
        MapMine mine = s_mines.Find(m => m.Id == body.iUidCity);
        if (body.ieUnitType == (int)CommandParamType.CPTMineDistpatch && mine != null)
        {
            rspBody.ieUnitType = body.ieUnitType;
            Army digger = s_armies.Find(x => x.Mine == mine && x.State == 7);
            rspBody.stMineSnapshoot.iCount = MineRow(mine).Number;
            if (digger != null)
            {
                rspBody.stMineSnapshoot.uiTimeCurStateStart = digger.Start;
                rspBody.stMineSnapshoot.stArmySnapshoot = new BMArmySnapshoot { iUidTroop = digger.Troop.iUidTroops, iUidArmy = digger.Id, szName = digger.Role.Name };
            }
            Log("mine " + mine.Id + " looked at");
            session.Send(rsp);
            return;
        }
        MapCity city = s_cities.Find(c => c.Base.iUidCity == body.iUidCity);
        if (city == null)
        {
            Refuse(session, session.Role, TextInvalidCoordinate, "spy on " + body.iUidCity + ": no such city");
            return;
        }
        if (IsProtected(city))
        {
            Refuse(session, session.Role, TextProtected, "spy on " + body.iUidCity + ": protected");
            return;
        }
        EndProtection(session, session.Role);
        rspBody.ieUnitType = (int)CommandParamType.CPTCity;
        BMCitySnapshoot snapshot = rspBody.stCitySnapshoot;
        snapshot.szName = city.Role != null ? city.Role.Name : city.Name;
        snapshot.stCityBase = city.Base;
        snapshot.stRoleBase.aiMoneyList = city.Role != null ? city.Role.Money : city.Money;
        snapshot.stRoleBase.iMoneyListRef = snapshot.stRoleBase.aiMoneyList.Count;
        Log("spy on " + snapshot.szName + " by " + req.stHead.uiUid);
        session.Send(rsp);
    }

    private const int ObjTroop = 15, ObjTroopData = 7, ObjTrack = 20, TroopMapStateAttr = 7008;
    private const int TextTroopBusy = 202033;

    /// <summary>A troop out on the map. State is its ExpeditionState (1 to a mine, 2 to a city, 4/6 back) or 7 while digging.</summary>
    private class Army
    {
        public int Id, State, Speed;
        public RoleState Role;
        public ClientSession Link;
        public TroopsInfo Troop;
        public MapMine Mine;
        public MapCity City;
        public int FromX, FromY, ToX, ToY;
        public uint Start;
        public Timer Timer;
    }

    private static readonly List<Army> s_armies = new List<Army>();
    private static int s_lastArmyId = 700000;

    [MsgHandler(469)]
    private void OnArmyInfo(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        List<BMArmy> list = rsp.stBody.stBMGetArmyInfoRsp.astBMArmyList;
        foreach (Army army in s_armies.FindAll(a => a.Role == session.Role))
        {
            BMArmy info = new BMArmy { uiUidArmy = (uint)army.Id, uiUidRole = army.Role.Uid, iUidTroop = army.Troop.iUidTroops, iEArmyObjective = Objective(army), iSpeed = army.Speed };
            info.stPointTarget.ix = army.ToX;
            info.stPointTarget.iy = army.ToY;
            list.Add(info);
        }
        rsp.stBody.stBMGetArmyInfoRsp.iBMArmyListRef = list.Count;
        session.Send(rsp);
    }

    [MsgHandler(459)]
    private void OnAttack(ClientSession session, CSMsg req)
    {
        CSBMAttackReq body = req.stBody.stBMAttackReq;
        RoleState role = session.Role;
        if (role == null)
        {
            return;
        }
        TroopsInfo troop = role.Troops.Find(t => t.iUidTroops == body.iUidTroops);
        bool toMine = body.ieUnitType == (int)CommandParamType.CPTMineDistpatch;
        MapMine mine = s_mines.Find(m => m.Id == (int)body.uiUidCity);
        MapCity city = s_cities.Find(c => c.Base.iUidCity == (int)body.uiUidCity);
        if (troop == null || !troop.aiUidHero.Exists(h => h > 0) || s_armies.Exists(a => a.Troop == troop))
        {
            Refuse(session, role, TextTroopBusy, "troop " + body.iUidTroops + " of " + req.stHead.uiUid + ": none, empty or out");
            return;
        }
        if (toMine ? mine == null : city == null || city.Role == role)
        {
            Refuse(session, role, TextInvalidCoordinate, "march to " + body.uiUidCity + ": no such target");
            return;
        }
        if (!toMine && IsProtected(city))
        {
            Refuse(session, role, TextProtected, "march to " + body.uiUidCity + ": protected");
            return;
        }
        if (!toMine || mine.OwnerCity != 0 && mine.OwnerCity != (int)role.Uid)
        {
            EndProtection(session, role);
        }
        BMPoint home = CityOf(role).Base.stPos;
        Army army = new Army { Id = ++s_lastArmyId, Role = role, Link = session, Troop = troop, Mine = toMine ? mine : null, City = toMine ? null : city,
            Speed = ClientTroop(role, troop).GetSpeed() };
        session.Send(NewReply(req));
        March(army, toMine ? (int)ExpeditionState.GoingMine : (int)ExpeditionState.GoHurt, home.ix, home.iy, toMine ? mine.X : city.Base.stPos.ix, toMine ? mine.Y : city.Base.stPos.iy, null);
        s_armies.Add(army);
        Log("troop " + troop.iUidTroops + " of " + role.Uid + " marches to " + (toMine ? "mine " + mine.Id : city.Name ?? city.Role.Name));
    }

    [MsgHandler(461)]
    private void OnRecall(ClientSession session, CSMsg req)
    {
        Army army = s_armies.Find(a => a.Id == req.stBody.stBMRecallReq.iUidTroops && a.Role == session.Role);
        if (session.Role == null)
        {
            return;
        }
        if (army == null || army.State == (int)ExpeditionState.BackFromHurt || army.State == (int)ExpeditionState.BackFromMine)
        {
            Refuse(session, session.Role, TextTroopBusy, "recall " + req.stBody.stBMRecallReq.iUidTroops + ": not out or already coming back");
            return;
        }
        army.Link = session;
        session.Send(NewReply(req));
        Log("troop " + army.Troop.iUidTroops + " of " + session.Role.Uid + " recalled");
        ComeBack(army);
    }

    /// <summary>Sets the army on its way and pushes it (with one more object if given); its arrival is timed from the distance.</summary>
    private void March(Army army, int state, int fromX, int fromY, int toX, int toY, GameObjInfo also)
    {
        army.State = state;
        army.FromX = fromX;
        army.FromY = fromY;
        army.ToX = toX;
        army.ToY = toY;
        army.Start = Now();
        PushArmy(army, also);
        if (army.Timer != null)
        {
            army.Timer.Dispose();
        }
        army.Timer = new Timer(_ =>
        {
            lock (Roles)
            {
                try
                {
                    Arrive(army);
                }
                catch (System.Exception e)
                {
                    Log("troop " + army.Id + ": " + e.Message);
                }
            }
        }, null, (int)(ArriveTime(army) - army.Start) * 1000, Timeout.Infinite);
    }

    private void Arrive(Army army)
    {
        if (!s_armies.Contains(army))
        {
            return;
        }
        if (army.State == (int)ExpeditionState.GoingMine && army.Mine.OwnerCity == 0)
        {
            // The mine is taken: the troop digs there until recalled.
            army.State = 7;
            army.Start = Now();
            army.Mine.OwnerCity = (int)army.Role.Uid;
            MapMine mine = army.Mine;
            PushArmy(army, MineObject(mine));
            Log("troop " + army.Troop.iUidTroops + " of " + army.Role.Uid + " digs mine " + mine.Id);
        }
        else if (army.State == (int)ExpeditionState.GoingMine || army.State == (int)ExpeditionState.GoHurt)
        {
            Log("troop " + army.Troop.iUidTroops + " of " + army.Role.Uid + " reached (" + army.ToX + "," + army.ToY + "), turns back");
            if (army.State == (int)ExpeditionState.GoHurt)
            {
                Fight(army);
            }
            ComeBack(army);
        }
        else
        {
            // Home: the troop is free again, with what it dug.
            s_armies.Remove(army);
            army.State = 5;
            PushArmy(army, null);
            Log("troop " + army.Troop.iUidTroops + " of " + army.Role.Uid + " is back");
        }
    }

    /// <summary>The troop against the city's guards (a role's city: its first troop at home) in the PVE's plain battle;
    /// the attacker gets the battle report, and the defending role its own, with both sides' lords, heroes and hp left for the fight record's head.</summary>
    private void Fight(Army army)
    {
        MapCity city = army.City;
        string name = city.Role != null ? city.Role.Name : city.Name;
        List<Fighter> fighters = new List<Fighter>();
        AddTroopFighters(fighters, army.Role, army.Troop, 0);
        TroopsInfo guard = city.Role == null ? null : city.Role.Troops.Find(t => t.aiUidHero.Exists(h => h > 0) && !s_armies.Exists(a => a.Troop == t));
        if (guard != null)
        {
            AddTroopFighters(fighters, city.Role, guard, 1);
        }
        for (int i = 0; city.Guards != null && i < city.Guards.Length; i++)
        {
            fighters.Add(NewFighter(fighters.Count + 1, city.Guards[i], city.GuardLevel, 1, i, int.MaxValue));
        }
        BattleLogSnapshoot log = Battle(fighters);
        BattleMgrSnapshoot data = log.stbattleData;
        for (int camp = 0; camp < 2; camp++)
        {
            BatPlayer lord = new BatPlayer { szname = camp == 0 ? army.Role.Name : name, iuidRole = (int)(camp == 0 ? army.Role.Uid : city.Role != null ? city.Role.Uid : 0) };
            BatEndTroops end = new BatEndTroops();
            foreach (Fighter f in fighters.FindAll(f => f.Snap.ccampUid == camp))
            {
                BatHeroSnapshoot left = (BatHeroSnapshoot)f.Snap.Clone();
                left.iCurHP = f.Hp;
                data.astBatEndHeros.Add(left);
                lord.aibatHeroList.Add(f.Snap.iuidBatHero);
                end.ihp += f.Hp;
                end.ihpMax += f.Snap.iMaxHP;
            }
            lord.ibatHeroListRef = lord.aibatHeroList.Count;
            data.asttroops.Add(new BatTroops { astplayers = { lord }, iplayersRef = 1 });
            data.astBatEndTroops.Add(end);
        }
        data.itroopsRef = data.iBatEndTroopsRef = 2;
        data.iBatEndHerosRef = data.astBatEndHeros.Count;
        Fighter head = fighters.Find(f => f.Snap.ccampUid == 1);
        AddBattleReport(army.Role, 0, log, name, head != null ? head.Snap.icfgID : 0);
        if (city.Role != null)
        {
            AddBattleReport(city.Role, 1, log, army.Role.Name, fighters[0].Snap.icfgID);
        }
        Log("troop " + army.Troop.iUidTroops + " of " + army.Role.Uid + " fought " + name + ": " + (data.cwinCampUid == 0 ? "won" : "lost") + " in " + log.astround.Count + " rounds");
    }

    /// <summary>From where it stands (a marching troop: its point on the way), back to the city.</summary>
    private void ComeBack(Army army)
    {
        BMPoint home = CityOf(army.Role).Base.stPos;
        int x = army.ToX, y = army.ToY;
        GameObjInfo mineObj = null;
        if (army.State == (int)ExpeditionState.GoingMine || army.State == (int)ExpeditionState.GoHurt)
        {
            float done = System.Math.Min(1f, (Now() - army.Start) / (float)System.Math.Max(1u, ArriveTime(army) - army.Start));
            x = (int)System.Math.Round(army.FromX + (army.ToX - army.FromX) * done);
            y = (int)System.Math.Round(army.FromY + (army.ToY - army.FromY) * done);
        }
        if (army.State == 7)
        {
            // Dug at the mine's speed (per hour) since the troop got there, as HandleMineCollectInfoWindow counts it.
            zenrelin.ResMapMine row = MineRow(army.Mine);
            int load = System.Math.Min(ClientTroop(army.Role, army.Troop).GetLoads(row.Item == (int)Goods.ResourceType.Coin), row.Number);
            int dug = System.Math.Min(load, Mathf.RoundToInt((Now() - army.Start) * (row.Speed / 3600f)));
            army.Mine.OwnerCity = 0;
            mineObj = MineObject(army.Mine);
            AddGood(army.Link, army.Role, row.Item, dug);
            Log("troop " + army.Troop.iUidTroops + " of " + army.Role.Uid + " leaves mine " + army.Mine.Id + " with " + dug + " of " + row.Item);
        }
        March(army, army.Mine != null ? (int)ExpeditionState.BackFromMine : (int)ExpeditionState.BackFromHurt, x, y, home.ix, home.iy, mineObj);
    }

    /// <summary>As the troop picker times a march (HandleWorldTroopSelectWindow.OnSelectTroop), at least a second.</summary>
    private static uint ArriveTime(Army army)
    {
        float distance = GameUtils.GetMapDistance(new Vector2(army.FromX, army.FromY), new Vector2(army.ToX, army.ToY));
        return army.Start + (uint)System.Math.Max(1, Mathf.RoundToInt(distance / army.Speed));
    }

    /// <summary>The troop as the client models it: the game's Troop of its heroes (RoleState.ClientHero), for its speed and load.</summary>
    private static Troop ClientTroop(RoleState role, TroopsInfo info)
    {
        Troop troop = new Troop();
        for (int slot = 0; slot < info.aiUidHero.Count; slot++)
        {
            HeroInfo hero = role.Heroes.Find(h => h.iUidHero == info.aiUidHero[slot]);
            if (hero != null)
            {
                troop.AddHero(role.ClientHero(hero), slot);
            }
        }
        return troop;
    }

    private static int Objective(Army army)
    {
        switch (army.State)
        {
            case (int)ExpeditionState.GoingMine: return (int)ENUMARMYOBJECTIVE.EARMYOBJECTIVE_ATTACKMINING;
            case (int)ExpeditionState.GoHurt: return (int)ENUMARMYOBJECTIVE.EARMYOBJECTIVE_ATTACK;
            case (int)ExpeditionState.BackFromMine: return (int)ENUMARMYOBJECTIVE.EARMYOBJECTIVE_RECALLMINE;
            case 7: return (int)ENUMARMYOBJECTIVE.EARMYOBJECTIVE_MINEING;
            default: return (int)ENUMARMYOBJECTIVE.EARMYOBJECTIVE_RECALL;
        }
    }

    /// <summary>The army's troop object, its troop's map state and its track entry (removed once home), with one more object if given.</summary>
    private void PushArmy(Army army, GameObjInfo also)
    {
        CSMsg msg = NewMsg(170, army.Role.Uid);
        CSUpdateGameObjeRsp body = msg.stBody.stUpdateGameObjeRsp;
        bool home = army.State == 5;
        GameObjInfo troop = MapObject(ObjTroop, army.Id, new[] { 15003, (int)army.Role.Uid, 15007, army.State, 15008, army.Speed,
            15010, army.FromX, 15011, army.FromY, 15012, army.ToX, 15013, army.ToY, 15016, (int)army.Start });
        troop.stProList.astProString.Add(new ProString { iIDPro = 15005, szValStr = army.Role.Name });
        troop.stProList.iProStringRef = 1;
        body.astobjUpdate.Add(troop);
        MapTroopState mapState = home ? MapTroopState.Free : army.State == 7 ? MapTroopState.Mineing
            : army.State == (int)ExpeditionState.GoingMine ? MapTroopState.AttackMine : army.State == (int)ExpeditionState.GoHurt ? MapTroopState.Attack : army.State == (int)ExpeditionState.BackFromMine ? MapTroopState.RecallMine : MapTroopState.Recall;
        army.Troop.ieBMState = (int)mapState;
        body.astobjUpdate.Add(MapObject(ObjTroopData, army.Troop.iUidTroops, new[] { TroopMapStateAttr, (int)mapState }));
        if (home)
        {
            body.astobjRemove.Add(new GameObjRemoveInfo { ieGameObjType = ObjTrack, iUidObject = army.Troop.iUidTroops });
        }
        else
        {
            body.astobjUpdate.Add(MapObject(ObjTrack, army.Troop.iUidTroops, new[] { (int)RoleAttribute.ROLE_ATTR_ARMY_OBJECTIVE, Objective(army),
                (int)RoleAttribute.ROLE_ATTR_BEGIN_TIME, (int)army.Start, (int)RoleAttribute.ROLE_ATTR_END_TIME, (int)ArriveTime(army),
                (int)RoleAttribute.ROLE_ATTR_SRC_POS_X, army.FromX, (int)RoleAttribute.ROLE_ATTR_SRC_POS_Y, army.FromY,
                (int)RoleAttribute.ROLE_ATTR_DST_POS_X, army.ToX, (int)RoleAttribute.ROLE_ATTR_DST_POS_Y, army.ToY }));
        }
        if (also != null)
        {
            body.astobjUpdate.Add(also);
        }
        try
        {
            army.Link.Send(msg);
        }
        catch (System.Exception e)
        {
            Log("troop " + army.Id + ": link closed, " + e.Message);
        }
    }

    private static zenrelin.ResMapMine MineRow(MapMine mine)
    {
        return TableLoader.Instance.GetEntry<zenrelin.ResMapMineList>(mine.CfgID) as zenrelin.ResMapMine;
    }

    private static GameObjInfo CityObject(MapCity city)
    {
        BMCityBase b = city.Base;
        if (city.Role != null)
        {
            // A role's city shows the role's power, as the leaderboard ranks it.
            b.iTotalPower = Power(city.Role);
        }
        GameObjInfo obj = MapObject(ObjCity, b.iUidCity, new[] { 15014, b.stPos.ix, 15015, b.stPos.iy, 14012, b.iTotalPower,
            14006, (int)b.uiABStartTime, 14007, (int)b.uiABTime });
        obj.stProList.astProString.Add(new ProString { iIDPro = 15005, szValStr = city.Role != null ? city.Role.Name : city.Name });
        obj.stProList.iProStringRef = 1;
        return obj;
    }

    private static GameObjInfo MineObject(MapMine mine)
    {
        return MapObject(ObjMine, mine.Id, new[] { 18003, mine.CfgID, 18009, mine.X, 18010, mine.Y, 18007, mine.OwnerCity });
    }

    /// <summary>An object update with int properties given as id, value pairs.</summary>
    private static GameObjInfo MapObject(int type, int uid, int[] props)
    {
        GameObjInfo obj = new GameObjInfo { ieGameObjType = type, iUidObject = uid };
        for (int i = 0; i < props.Length; i += 2)
        {
            obj.stProList.astProInt.Add(new ProInt { iIDPro = props[i], iValInt = props[i + 1] });
        }
        obj.stProList.iProIntRef = obj.stProList.astProInt.Count;
        return obj;
    }
}
