// Stand-in for the game server (not the server): collecting from resource buildings. A resource
// building (one with a ResResOutputList row) produces from its make info's start time at the row's
// speed (per hour) up to its capacity; a collect (131 -> 132) below the minimum
// (ConstantEnum.CollectMinAmount, per mille of the capacity) is refused, else the amount goes to the
// bag (push 170) and production starts again from now.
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
        ResResOutput cfg = building == null ? null : TableLoader.Instance.GetEntry<ResResOutputList>(building.GetBuildingCfgID() * 1000 + building.iLevel) as ResResOutput;
        BuildingMakeInfo make = cfg == null ? null : StartOutput(role, building);
        int amount = make == null ? 0 : System.Math.Min(cfg.capacity, make.iResourceCount + (int)((Now() - make.uiTimeMakeStart) * (long)cfg.speed / 3600));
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
}
