// Stand-in for the game server (not the server): collecting from resource buildings. A resource
// building (one with a ResResOutputList row at its level) produces from its make info's start time
// at the row's speed (per hour) on top of the count made before, up to its capacity; a collect
// (131 -> 132) below the minimum (ConstantEnum.CollectMinAmount, per mille of the capacity) is
// refused, else the amount goes to the bag (push 170) and production starts again from now. When an
// upgrade ends, what was made so far (at the old level's rate) becomes the count made before and the
// building makes on from then at the new level's; its production is pushed (170, ResOutputSys's
// driven data: count 4011 and start time 4012) then, at its build and at login.
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    [MsgHandler(PBMessageType.RESOURCE_GET)]
    private void OnResourceGet(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        int uid = req.stBody.stResourceGetReq.iUidBuilding;
        MapBuilding building = role.Buildings.Find(b => b.iUidBuilding == uid);
        ResResOutput cfg = building == null ? null : OutputConfig(building);
        BuildingMakeInfo make = cfg == null ? null : StartOutput(role, building);
        int amount = make == null ? 0 : Made(make, cfg);
        if (make == null || amount < cfg.capacity * ConstantData.GetValue(ConstantEnum.CollectMinAmount) / 1000)
        {
            Log("collect " + uid + " refused: " + (make == null ? "no output" : amount + " is below the minimum"));
            return;
        }
        make.iResourceCount = 0;
        make.uiTimeMakeStart = Now();
        AddItem(role, cfg.itemid, amount);
        CSMsg rsp = NewReply(req);
        rsp.stBody.stResourceGetRsp.iUidBuilding = uid;
        rsp.stBody.stResourceGetRsp.iResType = cfg.itemid;
        rsp.stBody.stResourceGetRsp.iResCount = amount;
        rsp.stBody.stResourceGetRsp.uiTimeMakeStart = make.uiTimeMakeStart;
        Log("collected " + amount + " of " + cfg.itemid + " from " + uid + "; now " + ItemCount(role, cfg.itemid));
        session.Send(rsp);
        PushGoods(session, role, new List<int> { cfg.itemid });
    }

    /// <summary>The building's make info; a new one starts producing now.</summary>
    private static BuildingMakeInfo StartOutput(RoleState role, MapBuilding building)
    {
        BuildingMakeInfo make = role.BuildingMakeInfos.Find(m => m.iUidBuilding == building.iUidBuilding);
        if (make == null)
        {
            make = new BuildingMakeInfo { iUidBuilding = building.iUidBuilding, uiTimeMakeStart = Now() };
            role.BuildingMakeInfos.Add(make);
        }
        return make;
    }

    private static ResResOutput OutputConfig(MapBuilding building)
    {
        return TableLoader.Instance.GetEntry<ResResOutputList>(building.GetBuildingCfgID() * 1000 + building.iLevel) as ResResOutput;
    }

    /// <summary>The count made before the start time and since then at the row's rate, up to its capacity.</summary>
    private static int Made(BuildingMakeInfo make, ResResOutput cfg)
    {
        return System.Math.Min(cfg.capacity, make.iResourceCount + (int)((Now() - make.uiTimeMakeStart) * (long)cfg.speed / 3600));
    }

    /// <summary>An upgrade ends: a resource building's count so far, at the old level's rate, becomes its base from now.</summary>
    private static void CountOutputToNow(RoleState role, MapBuilding building)
    {
        ResResOutput cfg = OutputConfig(building);
        if (cfg != null)
        {
            BuildingMakeInfo make = StartOutput(role, building);
            make.iResourceCount = Made(make, cfg);
            make.uiTimeMakeStart = Now();
        }
    }

    /// <summary>The production of those of the buildings that produce (170): the client's ResOutputSys counts on from it at the building's level.</summary>
    private void PushOutput(ClientSession session, RoleState role, List<MapBuilding> buildings)
    {
        CSMsg msg = NewMsg(170, role.Uid);
        List<GameObjInfo> objs = msg.stBody.stUpdateGameObjeRsp.astobjUpdate;
        foreach (MapBuilding building in buildings)
        {
            BuildingMakeInfo make = role.BuildingMakeInfos.Find(m => m.iUidBuilding == building.iUidBuilding);
            if (make != null && OutputConfig(building) != null)
            {
                objs.Add(MapObject(DrivenDataType.Production, building.iUidBuilding, new[] { 4011, make.iResourceCount, 4012, (int)make.uiTimeMakeStart }));
            }
        }
        if (objs.Count > 0)
        {
            session.Send(msg);
        }
    }
}
