// Stand-in for the game server (not the server): the equipment factory job. Make (251 -> 252) takes
// the equipment's materials from the bag into the building's queue; the head of the queue is done
// after its createTime, and a refresh (255) or an instant make (253 -> 254) moves it to the completed
// list, pushed as the building's make info (264). Each finished make counts toward its series'
// quality (EquipMakeInfo): at the row's expWhenQualityUpgrade the series goes on to the row's
// nextequip (series * 100 + quality), told in the push's aiUpdateSign; without one the count stays
// full. Cancel (257 -> 258) gives the materials back, pick
// (259 -> 260) puts the equipment in the bag, unlock (261 -> 262) buys a queue slot with diamonds.
// Bag and currency changes are pushed as object updates (170). A refused request gets the error push
// (8) with the text id of the reason.
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    /// <summary>Texts of the refusals: the queue is full, not enough of something.</summary>
    private const int TextQueueFull = 201102, TextNoMaterial = 201130;

    [MsgHandler((int)CSMsgBodyChoice._CSEQUIPMAKEREQ)]
    private void OnEquipMake(ClientSession session, CSMsg req)
    {
        CSEquipMakeReq body = req.stBody.stEquipMakeReq;
        RoleState role = session.Role;
        BuildingMakeInfo make = FindMakeInfo(role, body.iUidBuilding);
        if (make == null)
        {
            return;
        }
        ResEquipment equip = TableLoader.Instance.GetEntry<ResEquipmentList>(body.iCfgIDEquip * 100 + EquipQuality(role, body.iCfgIDEquip)) as ResEquipment;
        if (make.astMakeQueue.Count + make.astCompleteQueue.Count >= ConstantData.GetValue(10011) + make.iLevelUnlockGrid)
        {
            Refuse(session, role, TextQueueFull, "make " + body.iCfgIDEquip + ": queue full");
            return;
        }
        int[,] materials = { { equip.materialID1, equip.material1Num }, { equip.materialID2, equip.material2Num }, { equip.materialID3, equip.material3Num }, { equip.materialID4, equip.material4Num } };
        for (int i = 0; i < 4; i++)
        {
            if (materials[i, 1] > 0 && ItemCount(role, materials[i, 0]) < materials[i, 1])
            {
                Refuse(session, role, TextNoMaterial, "make " + equip.name + ": needs " + materials[i, 1] + " of item " + materials[i, 0] + ", has " + ItemCount(role, materials[i, 0]));
                return;
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (materials[i, 1] > 0)
            {
                AddGood(session, role, materials[i, 0], -materials[i, 1]);
            }
        }
        if (make.astMakeQueue.Count == 0)
        {
            make.uiTimeMakeStart = Now();
        }
        make.astMakeQueue.Add(new EquipQueueInfo { iCfgIDEquip = body.iCfgIDEquip });
        CSMsg rsp = NewReply(req);
        rsp.stBody.stEquipMakeRsp.iUidBuilding = body.iUidBuilding;
        rsp.stBody.stEquipMakeRsp.iCfgIDEquip = equip.ID;
        Log("make " + equip.name + " in " + body.iUidBuilding + ": queue " + make.astMakeQueue.Count);
        session.Send(rsp);
    }

    [MsgHandler((int)CSMsgBodyChoice._CSREFRESHMAKERREQ)]
    private void OnRefreshMake(ClientSession session, CSMsg req)
    {
        BuildingMakeInfo make = FindMakeInfo(session.Role, req.stBody.stRefreshMakeInfoReq.iUidBuilding);
        if (make != null)
        {
            PushMakeInfo(session, make, CompleteMakes(session.Role, make, Now()));
        }
    }

    /// <summary>Finishes the head of the queue now: free in its last GetFreeMakeTime seconds, else for diamonds.</summary>
    [MsgHandler((int)CSMsgBodyChoice._CSIMMAKEREQ)]
    private void OnImMake(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        BuildingMakeInfo make = FindMakeInfo(role, req.stBody.stImMakeReq.iUidBuilding);
        if (make == null || make.astMakeQueue.Count == 0)
        {
            return;
        }
        ResEquipment head = TableLoader.Instance.GetEntry<ResEquipmentList>(make.astMakeQueue[0].iCfgIDEquip * 100 + EquipQuality(role, make.astMakeQueue[0].iCfgIDEquip)) as ResEquipment;
        int left = (int)(make.uiTimeMakeStart + head.createTime - Now());
        int cost = left <= GameUtils.GetFreeMakeTime() ? 0 : GameUtils.CalculateFinishCost(left);
        if (ItemCount(role, DiamondItem) < cost)
        {
            Refuse(session, role, TextNotEnoughDiamonds, "instant make: needs " + cost + " diamonds");
            return;
        }
        AddGood(session, role, DiamondItem, -cost);
        // The head counts as made now; the next one starts now.
        make.uiTimeMakeStart = Now() - (uint)head.createTime;
        List<int> raised = CompleteMakes(role, make, Now());
        session.Send(NewReply(req));
        PushMakeInfo(session, make, raised);
    }

    [MsgHandler((int)CSMsgBodyChoice._CSCANCELMAKEREQ)]
    private void OnCancelMake(ClientSession session, CSMsg req)
    {
        CSCancelMakeReq body = req.stBody.stCancelMakeReq;
        RoleState role = session.Role;
        BuildingMakeInfo make = FindMakeInfo(role, body.iUidBuilding);
        if (make == null || body.iIdx < 0 || body.iIdx >= make.astMakeQueue.Count || make.astMakeQueue[body.iIdx].iCfgIDEquip != body.iCfgIDEquip)
        {
            return;
        }
        make.astMakeQueue.RemoveAt(body.iIdx);
        if (body.iIdx == 0)
        {
            make.uiTimeMakeStart = Now();
        }
        ResEquipment equip = TableLoader.Instance.GetEntry<ResEquipmentList>(body.iCfgIDEquip * 100 + EquipQuality(role, body.iCfgIDEquip)) as ResEquipment;
        AddGood(session, role, equip.materialID1, equip.material1Num);
        AddGood(session, role, equip.materialID2, equip.material2Num);
        AddGood(session, role, equip.materialID3, equip.material3Num);
        AddGood(session, role, equip.materialID4, equip.material4Num);
        CSMsg rsp = NewReply(req);
        rsp.stBody.stCancelMakeRsp.iUidBuilding = body.iUidBuilding;
        rsp.stBody.stCancelMakeRsp.iIdx = body.iIdx;
        rsp.stBody.stCancelMakeRsp.uiTimeMakeStart = make.uiTimeMakeStart;
        Log("cancel " + equip.name + " in " + body.iUidBuilding + ": queue " + make.astMakeQueue.Count);
        session.Send(rsp);
    }

    [MsgHandler((int)CSMsgBodyChoice._CSEQUIPGETCOMPLETEREQ)]
    private void OnPickEquip(ClientSession session, CSMsg req)
    {
        CSEquipGetCompleteReq body = req.stBody.stEquipGetCompleteReq;
        RoleState role = session.Role;
        BuildingMakeInfo make = FindMakeInfo(role, body.iUidBuilding);
        int index = make == null ? -1 : make.astCompleteQueue.FindIndex(s => s.iCfgID == body.iUidGood);
        if (index < 0)
        {
            return;
        }
        make.astCompleteQueue.RemoveAt(index);
        AddGood(session, role, body.iUidGood, 1);
        CSMsg rsp = NewReply(req);
        rsp.stBody.stEquipGetCompleteRsp.iUidBuilding = body.iUidBuilding;
        rsp.stBody.stEquipGetCompleteRsp.iUidGood = body.iUidGood;
        Log("picked equipment " + body.iUidGood + ": " + ItemCount(role, body.iUidGood) + " in the bag");
        session.Send(rsp);
    }

    /// <summary>The slot after ioldlevel bought ones costs constant 10012 + ioldlevel (none past the third).</summary>
    [MsgHandler((int)CSMsgBodyChoice._CSEQUIPMAKEUNLOCKREQ)]
    private void OnUnlockMakeSlot(ClientSession session, CSMsg req)
    {
        CSEquipMakeUnlockReq body = req.stBody.stEquipMakeUnlockReq;
        RoleState role = session.Role;
        BuildingMakeInfo make = FindMakeInfo(role, body.iUidBuilding);
        CSMsg rsp = NewReply(req);
        CSEquipMakeUnlockRsp rspBody = rsp.stBody.stEquipMakeUnlockRsp;
        rspBody.iUidBuilding = body.iUidBuilding;
        int cost = body.ioldlevel < 3 ? ConstantData.GetValue(10012 + body.ioldlevel) : 0;
        if (make != null && make.iLevelUnlockGrid == body.ioldlevel && body.ioldlevel < 3 && ItemCount(role, DiamondItem) >= cost)
        {
            AddGood(session, role, DiamondItem, -cost);
            make.iLevelUnlockGrid++;
            rspBody.iIsSuccess = 1;
        }
        rspBody.iNewlevel = make == null ? 0 : make.iLevelUnlockGrid;
        Log("unlock make slot in " + body.iUidBuilding + ": " + (rspBody.iIsSuccess == 1 ? "bought for " + cost : "refused"));
        session.Send(rsp);
    }

    /// <summary>The make info of one of the role's factories, made on first use.</summary>
    private static BuildingMakeInfo FindMakeInfo(RoleState role, int buildingUid)
    {
        if (role == null || !role.Buildings.Exists(b => b.iUidBuilding == buildingUid))
        {
            return null;
        }
        BuildingMakeInfo make = role.BuildingMakeInfos.Find(m => m.iUidBuilding == buildingUid);
        if (make == null)
        {
            make = new BuildingMakeInfo { iUidBuilding = buildingUid };
            role.BuildingMakeInfos.Add(make);
        }
        return make;
    }

    private static int EquipQuality(RoleState role, int serie)
    {
        EquipMakeInfo info = role.EquipMakeInfos.Find(e => e.iCfgIDEquip == serie);
        return info == null ? 1 : info.iQuality;
    }

    /// <summary>Moves every make whose createTime has passed by the time now to the completed list; the next starts where it ended.
    /// Returns the series whose quality these makes raised.</summary>
    private static List<int> CompleteMakes(RoleState role, BuildingMakeInfo make, uint now)
    {
        List<int> raised = new List<int>();
        while (make.astMakeQueue.Count > 0)
        {
            int id = make.astMakeQueue[0].iCfgIDEquip * 100 + EquipQuality(role, make.astMakeQueue[0].iCfgIDEquip);
            ResEquipment equip = TableLoader.Instance.GetEntry<ResEquipmentList>(id) as ResEquipment;
            if (make.uiTimeMakeStart + equip.createTime > now)
            {
                break;
            }
            make.uiTimeMakeStart += (uint)equip.createTime;
            make.astMakeQueue.RemoveAt(0);
            make.astCompleteQueue.Add(new GoodMakeInfoSnapshot { iCfgID = id });
            if (CountMake(role, equip))
            {
                raised.Add(equip.ID / 100);
            }
        }
        return raised;
    }

    /// <summary>A finished make counts one toward its series' quality (EquipMakeInfo); at the row's expWhenQualityUpgrade the series
    /// goes on to the row's nextequip, if it has one (else the count stays full). True when the quality rose.</summary>
    private static bool CountMake(RoleState role, ResEquipment equip)
    {
        EquipMakeInfo info = role.EquipMakeInfos.Find(e => e.iCfgIDEquip == equip.ID / 100);
        if (info == null)
        {
            info = new EquipMakeInfo { iCfgIDEquip = equip.ID / 100, iQuality = equip.ID % 100 };
            role.EquipMakeInfos.Add(info);
        }
        info.iExp = System.Math.Min(info.iExp + 1, equip.expWhenQualityUpgrade);
        if (info.iExp < equip.expWhenQualityUpgrade || TableLoader.Instance.GetEntry<ResEquipmentList>(equip.nextequip) == null)
        {
            return false;
        }
        info.iQuality = equip.nextequip % 100;
        info.iExp = 0;
        return true;
    }

    /// <summary>The building's make info and the role's make counts per series, with the series whose quality rose (aiUpdateSign).</summary>
    private void PushMakeInfo(ClientSession session, BuildingMakeInfo make, List<int> raised)
    {
        CSMsg msg = NewMsg((int)CSMsgBodyChoice._CSUPDATABUILDINGRSP, session.Role.Uid);
        CSUpDataBuildingRsp body = msg.stBody.stUpDataBuildingRsp;
        body.stBuildingMakeInfoMgr.astBuildingMakeInfoList.Add(make);
        body.stBuildingMakeInfoMgr.iBuildingMakeInfoListRef = 1;
        body.stEquipMakeInfoMgr.astEquipMakeInfoList = session.Role.EquipMakeInfos;
        body.aiUpdateSign = raised;
        body.iUpdateSignRef = raised.Count;
        Log("make info of " + make.iUidBuilding + ": " + make.astMakeQueue.Count + " making, " + make.astCompleteQueue.Count + " done"
            + string.Concat(session.Role.EquipMakeInfos.ConvertAll(e => "; series " + e.iCfgIDEquip + " quality " + e.iQuality + ", " + e.iExp + " made"))
            + (raised.Count > 0 ? "; quality raised: " + string.Join(",", raised) : ""));
        session.Send(msg);
    }

    private void Refuse(ClientSession session, RoleState role, int textID, string why)
    {
        CSMsg msg = NewMsg(8, role.Uid);
        msg.stBody.stNotifyRsp.iResult = textID;
        Log(why + ": refused");
        session.Send(msg);
    }
}
