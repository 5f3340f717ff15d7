// Stand-in for the game server (not the server): the login job. Login (1 -> 2), create role
// (3 -> 4) and heartbeat (6 -> 7) on both ports; on the game port a successful login is followed by
// the login data pushes, the enter-game reply last. Logging a role in again kicks its older link (10).
using System;
using SkyWarProto;

public partial class GameServer
{
    /// <summary>CSLoginReq.iType of an SDK login (LoginMgr._RequestLogin): the open id names the account.</summary>
    private const int LoginTypeSdk = (int)ELoginType.LOGIN_TYPE_BELNELIO;
    /// <summary>CSLoginRsp.nResult: no role for this account yet, send a create request (LoginMgr.OnLoginRsp).</summary>
    private const short ResultNoRole = 10;
    /// <summary>CSLoginRsp.nResult: the SDK token is not the one the sign-in service gave that open id.</summary>
    private const short ResultBadToken = 2;

    [MsgHandler((int)ECSMsgType.CS_MSG_LOGIN)]
    private void OnLogin(ClientSession session, CSMsg req)
    {
        CSLoginReq body = req.stBody.stLoginReq;
        uint uid = req.stHead.uiUid;
        CSMsg rsp = NewReply(req);
        CSLoginRsp rspBody = rsp.stBody.stLoginRsp;
        if (body.iType == LoginTypeSdk)
        {
            if (!SignInStandIn.CheckToken(body.szOpenID, body.iOpenIDIndex, body.szToken))
            {
                rspBody.nResult = ResultBadToken;
                Log("login " + body.szOpenID + ": bad token");
                session.Send(rsp);
                return;
            }
            uid = Roles.FindUid(body.szOpenID);
            if (uid == 0)
            {
                uid = Roles.NewUid();
                session.PendingOpenID = body.szOpenID;
            }
        }

        rsp.stHead.uiUid = uid;
        rspBody.uiUid = uid;
        RoleState role = Roles.Find(uid);
        if (role == null)
        {
            session.PendingUid = uid;
            rspBody.nResult = ResultNoRole;
            Log("login " + uid + ": no role");
            session.Send(rsp);
            return;
        }

        KickOthers(session, role);
        session.Role = role;
        rspBody.szName = role.Name;
        rspBody.iMapLevel = role.Level;
        rspBody.iMoneyGold = role.Money[0];
        rspBody.iMoneyDiamond = ItemCount(role, DiamondItem);
        rspBody.uiCurServerTime = Now();
        rspBody.iLoginDayCount = role.OnLogin(DateTime.Now);
        Log("login " + uid + " (" + role.Name + ")");
        session.Send(rsp);
        if (!IsWorldMap)
        {
            PushLoginData(session, role);
            TrackChargeLink(session, role);
            role.GameLink = session;
        }
    }

    /// <summary>The reply (4) has no body: an existing role is kept as it is.</summary>
    [MsgHandler((int)CSMsgId.CreateRequestID)]
    private void OnCreate(ClientSession session, CSMsg req)
    {
        uint uid = req.stHead.uiUid;
        string name = req.stBody.stCreateReq.szName;
        if (Roles.Find(uid) == null)
        {
            // An SDK account gets the uid its login was answered with; the open id is bound to it.
            string openID = uid == session.PendingUid ? session.PendingOpenID : null;
            AddWelcomeMail(Roles.Create(uid, name, openID));
            Log("created role " + uid + " (" + name + ")");
        }
        else
        {
            Log("create " + uid + ": role exists, kept");
        }
        session.Send(NewReply(req));
    }

    [MsgHandler((int)ECSMsgType.CS_MSG_HEART_BEAT)]
    private void OnHeartBeat(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        rsp.stBody.stHeartBeatRsp.uitime = Now();
        session.Send(rsp);
    }

    /// <summary>A role plays on one link per port: an older link of the role is told it was kicked (push 10).</summary>
    private void KickOthers(ClientSession session, RoleState role)
    {
        lock (m_sessions)
        {
            foreach (ClientSession other in m_sessions)
            {
                if (other != session && other.Role == role)
                {
                    other.Role = null;
                    other.Send(NewMsg(10, role.Uid));
                    Log("kicked an older link of " + role.Uid);
                }
            }
        }
    }

    /// <summary>What GameDataMgr registers for, from the role's state, each as its own message.</summary>
    private void PushLoginData(ClientSession session, RoleState role)
    {
        uint uid = role.Uid;

        CSMsg msg = NewMsg((int)MSG.MSG_LOGIN_ACTOR_RSP, uid);
        RoleInfo info = msg.stBody.stLoginActorRsp.stRoleInfo;
        info.uiUid = uid;
        info.iLevel = role.Level;
        info.iExp = role.Exp;
        info.iCompleteGateID = role.CompleteGateID;
        info.uiChgNameTimes = role.ChangeNameTimes;
        info.aiMoneyList = role.Money;
        session.Send(msg);

        msg = NewMsg((int)MSG.MSG_LOGIN_MAP_BUILD_MGR_RSP, uid);
        MapBuildingMgr buildings = msg.stBody.stLoginMapBuildMgrRsp.stMapBuildingMgr;
        buildings.astMapBuildingList = role.Buildings;
        session.Send(msg);

        msg = NewMsg((int)MSG.MSG_LOGIN_BUILDING_MAKEINFO_MGR_RSP, uid);
        BuildingMakeInfoMgr makeInfos = msg.stBody.stLoginBuildingMakeInfoMgrRsp.stBuildingMakeInfoMgr;
        makeInfos.astBuildingMakeInfoList = role.BuildingMakeInfos;
        makeInfos.iBuildingMakeInfoListRef = role.BuildingMakeInfos.Count;
        session.Send(msg);
        PushOutput(session, role, role.Buildings);

        msg = NewMsg((int)MSG.MSG_LOGIN_BACKPACKET_MGR_RSP, uid);
        BackPacketMgr bag = msg.stBody.stLoginBackpacketMgrRsp.stBackPacketMgr;
        bag.astObjGoodList = role.Goods;
        session.Send(msg);

        msg = NewMsg((int)MSG.MSG_LOGIN_EQUIP_MAKEINFO_MGR_RSP, uid);
        EquipMakeInfoMgr equipMakeInfos = msg.stBody.stLoginEquipMakeinfoMgrRsp.stEquipMakeInfoMgr;
        equipMakeInfos.astEquipMakeInfoList = role.EquipMakeInfos;
        session.Send(msg);

        msg = NewMsg((int)MSG.MSG_LOGIN_HERO_INFO, uid);
        CSLoginHeroMgrRsp heroes = msg.stBody.stLoginHeroMgrRsp;
        heroes.stHeroMgr.astHeroList = role.Heroes;
        heroes.stHeroMgr.iHeroListRef = role.Heroes.Count;
        heroes.stHeroEquipMgr.astHeroEquipList = role.HeroEquips;
        heroes.stHeroEquipMgr.iHeroEquipListRef = role.HeroEquips.Count;
        session.Send(msg);

        msg = NewMsg((int)MSG.MSG_LOGIN_TROOPS_MGR_RSP, uid);
        TroopsMgr troops = msg.stBody.stLoginTroopsMgrRsp.stTroopsMgr;
        troops.astTroopsList = role.Troops;
        troops.iTroopsListRef = role.Troops.Count;
        session.Send(msg);

        FillOrders(role);
        msg = NewMsg((int)MSG.MSG_LOGIN_ORDERLIST_RSP, uid);
        CSLoginOrderListRsp orders = msg.stBody.stLoginOrderListRsp;
        orders.astOrderList = role.Orders;
        orders.iOrderListRef = role.Orders.Count;
        orders.uiNextNewOrderTime = role.NextNewOrderTime;
        orders.uiNextSubmitTime = role.NextOrderSubmitTime;
        orders.uiNextRefreshTime = role.NextOrderRefreshTime;
        session.Send(msg);

        msg = NewMsg((int)MSG.MSG_LOGIN_DEMANDS_RSP, uid);
        CSLoginDemandListRsp demands = msg.stBody.stLoginDemandListRsp;
        demands.astDemandList = role.Demands;
        demands.iDemandListRef = role.Demands.Count;
        demands.uiNextUpdateTime = role.NextDemandUpdateTime;
        session.Send(msg);

        PushTaskList(session, role);
        session.Send(CityInfo(role));

        PushAnnouncement(session, role);
        session.Send(NewMsg((int)MSG.MSG_LOGIN_ENTER_GAME_RSP, uid));
    }
}
