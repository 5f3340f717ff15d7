// Stand-in for the game server (not the server): the building jobs. Build (211 -> 212) pays the
// shop price and places the building where asked if the cells are free and the headquarters level
// allows one more of the kind; move (213 -> 214) likewise; upgrade (201 -> 202) pays
// the next level's cost and starts the timer; cancel (203 -> 204) refunds it; instant (205 -> 206)
// pays diamonds for the time left; complete (207 -> 208) raises the level once the time is up, and a
// resource building's production is pushed after its build and the end of its upgrade (GameServer.Collect).
// Paid and refunded currencies are pushed as bag updates (170); a build that moves a task pushes the tasks (22).
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const short ResultFailed = 1;

    [MsgHandler(CSMsgID.CS_MSGID_BUILDINGBUILD_REQ)]
    private void OnBuildingBuild(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSBuildingBuildReq body = req.stBody.stBuildingBuildReq;
        CSMsg rsp = NewReply(req);
        ResBuildingShop shop = TableLoader.Instance.GetEntry<ResBuildingShopList>(body.iUidBuilding) as ResBuildingShop;
        string refusal = shop == null ? "no such building"
            : ItemCount(role, shop.pricetype) < shop.price ? "too little " + shop.pricetype
            : role.Buildings.FindAll(b => b.GetBuildingCfgID() == shop.ID).Count >= BuildingLimit(role, shop.ID) ? "limit reached"
            : Overlaps(role, null, body.iX, body.iY, shop.width, shop.length) ? "place taken" : null;
        if (refusal != null)
        {
            Log("build " + body.iUidBuilding + " at " + body.iX + "," + body.iY + " refused: " + refusal);
            session.Send(rsp);
            return;
        }
        AddItem(role, shop.pricetype, -shop.price);
        MapBuilding building = role.AddBuilding(shop.ID, body.iX, body.iY);
        StartOutput(role, building);
        rsp.stBody.stBuildingBuildRsp.iIsSuccess = 1;
        rsp.stBody.stBuildingBuildRsp.stInfo = building;
        Log("built " + shop.name + " " + building.iUidBuilding + " at " + body.iX + "," + body.iY + " for " + shop.price + "; left " + ItemCount(role, shop.pricetype));
        session.Send(rsp);
        PushOutput(session, role, new List<MapBuilding> { building });
        PushGoods(session, role, new List<int> { shop.pricetype });
        PushTaskProgress(session, role);
    }

    /// <summary>Move (213 -> 214): to a free place, else the reply keeps the building where it is.</summary>
    [MsgHandler(CSMsgID.CS_MSGID_BUILDINGMOVE_REQ)]
    private void OnBuildingMove(ClientSession session, CSMsg req)
    {
        CSBuildingMoveReq body = req.stBody.stBuildingMoveReq;
        MapBuilding building = session.Role.Buildings.Find(b => b.iUidBuilding == body.iUidBuilding);
        ResBuildingShop shop = building == null ? null : TableLoader.Instance.GetEntry<ResBuildingShopList>(building.GetBuildingCfgID()) as ResBuildingShop;
        if (shop == null || !shop.isMovable || Overlaps(session.Role, building, body.iX, body.iY, shop.width, shop.length))
        {
            Log("move " + body.iUidBuilding + " to " + body.iX + "," + body.iY + " refused");
        }
        else
        {
            building.iX = body.iX;
            building.iY = body.iY;
            Log("moved " + shop.name + " " + building.iUidBuilding + " to " + body.iX + "," + body.iY);
        }
        CSMsg rsp = NewReply(req);
        rsp.stBody.stBuildingMoveRsp.iUidBuilding = body.iUidBuilding;
        rsp.stBody.stBuildingMoveRsp.iX = building == null ? body.iX : building.iX;
        rsp.stBody.stBuildingMoveRsp.iY = building == null ? body.iY : building.iY;
        session.Send(rsp);
    }

    [MsgHandler(CSMsgID.CS_MSGID_BUILDINGUPLEVEL_REQ)]
    private void OnBuildingUpLevel(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSMsg rsp = NewReply(req);
        CSBuildingUpLevelRsp body = rsp.stBody.stBuildingUpLevelRsp;
        MapBuilding building = role.Buildings.Find(b => b.iUidBuilding == req.stBody.stBuildingUpLevelReq.iUidBuilding);
        ResBuildingUpgrade cfg = building == null ? null : UpgradeConfig(building);
        body.iUidBuilding = req.stBody.stBuildingUpLevelReq.iUidBuilding;
        if (cfg == null || building.uiTimeUpdateStart != 0 || cfg.cost.Exists(c => ItemCount(role, c.id) < c.num))
        {
            body.nResult = ResultFailed;
            Log("upgrade " + body.iUidBuilding + " refused");
            session.Send(rsp);
            return;
        }
        PayCost(session, role, cfg, -1);
        building.uiTimeUpdateStart = body.uiTimeUpLevelStart = Now();
        Log("upgrade " + building.iUidBuilding + " from level " + building.iLevel + " started, " + cfg.upgrade_time + " s");
        session.Send(rsp);
    }

    [MsgHandler(CSMsgID.CS_MSGID_CANCELUPLEVEL_REQ)]
    private void OnCancelUpLevel(ClientSession session, CSMsg req)
    {
        MapBuilding building = UpgradingBuilding(session, req.stBody.stCancelUpLevelReq.iUidBuilding);
        if (building == null)
        {
            return;
        }
        building.uiTimeUpdateStart = 0;
        PayCost(session, session.Role, UpgradeConfig(building), 1);
        CSMsg rsp = NewReply(req);
        rsp.stBody.stCancelUpLevelRsp.iUidBuilding = building.iUidBuilding;
        rsp.stBody.stCancelUpLevelRsp.iCurLevel = building.iLevel;
        Log("upgrade " + building.iUidBuilding + " cancelled, cost refunded");
        session.Send(rsp);
    }

    /// <summary>Finish now: diamonds for the time left, priced as the client prices it (GameUtils.CalculateFinishCost); free within the free upgrade time.</summary>
    [MsgHandler(CSMsgID.CS_WORLD_MSGID_IM_UP_LEVEL_REQ)]
    private void OnImUpLevel(ClientSession session, CSMsg req)
    {
        MapBuilding building = UpgradingBuilding(session, req.stBody.stImUpLevelReq.iUidBuilding);
        if (building == null)
        {
            return;
        }
        int left = UpgradeConfig(building).upgrade_time - (int)(Now() - building.uiTimeUpdateStart);
        int diamonds = left <= GameUtils.GetFreeUpgradeTime() ? 0 : GameUtils.CalculateFinishCost(left);
        if (ItemCount(session.Role, DiamondItem) < diamonds)
        {
            Log("finish now " + building.iUidBuilding + " refused: " + diamonds + " diamonds needed");
            return;
        }
        AddItem(session.Role, DiamondItem, -diamonds);
        FinishUpgrade(session.Role, building);
        CSMsg rsp = NewReply(req);
        rsp.stBody.stImUpLevelRsp.iUidBuilding = building.iUidBuilding;
        rsp.stBody.stImUpLevelRsp.iCurLevel = building.iLevel;
        Log("finished " + building.iUidBuilding + " now for " + diamonds + " diamonds: level " + building.iLevel);
        session.Send(rsp);
        PushOutput(session, session.Role, new List<MapBuilding> { building });
        PushGoods(session, session.Role, new List<int> { DiamondItem });
    }

    /// <summary>The client's countdown ended: the level rises once the server's time is up too (push 208).</summary>
    [MsgHandler(CSMsgID.CS_MSGID_BUILDINGUPLEVELCOMPLETE_REQ)]
    private void OnUpLevelComplete(ClientSession session, CSMsg req)
    {
        MapBuilding building = UpgradingBuilding(session, req.stBody.stBuildingUpLevelCompleteReq.iUidBuilding);
        if (building == null || Now() - building.uiTimeUpdateStart + 1 < UpgradeConfig(building).upgrade_time)
        {
            Log("complete " + req.stBody.stBuildingUpLevelCompleteReq.iUidBuilding + ": not due");
            return;
        }
        FinishUpgrade(session.Role, building);
        CSMsg rsp = NewMsg(CSMsgID.CS_MSGID_BUILDINGUPLEVELCOMPLETE_RSP, session.Role.Uid);
        rsp.stBody.stBuildingUpLevelCompleteRsp.iUidBuilding = building.iUidBuilding;
        rsp.stBody.stBuildingUpLevelCompleteRsp.iCurLevel = building.iLevel;
        Log("upgrade " + building.iUidBuilding + " complete: level " + building.iLevel);
        session.Send(rsp);
        PushOutput(session, session.Role, new List<MapBuilding> { building });
    }

    private MapBuilding UpgradingBuilding(ClientSession session, int uid)
    {
        MapBuilding building = session.Role.Buildings.Find(b => b.iUidBuilding == uid);
        return building != null && building.uiTimeUpdateStart != 0 ? building : null;
    }

    private static void FinishUpgrade(RoleState role, MapBuilding building)
    {
        CountOutputToNow(role, building);
        building.iLevel++;
        building.uiTimeUpdateStart = 0;
    }

    /// <summary>The upgrade from the building's level (BuildingSys.GetUpgradeCfgID: cfgID * 1000 + level).</summary>
    private static ResBuildingUpgrade UpgradeConfig(MapBuilding building)
    {
        return TableLoader.Instance.GetEntry<ResBuildingUpgradeList>(building.GetBuildingCfgID() * 1000 + building.iLevel) as ResBuildingUpgrade;
    }

    private void PayCost(ClientSession session, RoleState role, ResBuildingUpgrade cfg, int sign)
    {
        List<int> ids = new List<int>();
        foreach (ResCost cost in cfg.cost)
        {
            AddItem(role, cost.id, sign * cost.num);
            ids.Add(cost.id);
        }
        PushGoods(session, role, ids);
    }

    /// <summary>How many of a kind the role's headquarters level allows, as the client reads it (HomeBaseBuilding.GetBuildingLimit: building_limit from id 2 on).</summary>
    private static int BuildingLimit(RoleState role, int cfgID)
    {
        MapBuilding homeBase = role.Buildings.Find(b => b.GetBuildingCfgID() == (int)BuildingID.HomeBase);
        ResHomeBaseUpgrade limits = TableLoader.Instance.GetEntry<ResHomeBaseUpgradeList>(homeBase.iLevel) as ResHomeBaseUpgrade;
        return limits == null || cfgID < 2 ? 0 : limits.building_limit[cfgID - 2].num;
    }

    /// <summary>Whether the cells x..x+width-1, y..y+length-1 meet a building other than skip.</summary>
    private static bool Overlaps(RoleState role, MapBuilding skip, int x, int y, int width, int length)
    {
        foreach (MapBuilding b in role.Buildings)
        {
            ResBuildingShop shop = TableLoader.Instance.GetEntry<ResBuildingShopList>(b.GetBuildingCfgID()) as ResBuildingShop;
            if (b != skip && shop != null && x < b.iX + shop.width && b.iX < x + width && y < b.iY + shop.length && b.iY < y + length)
            {
                return true;
            }
        }
        return false;
    }
}
