// Stand-in for the game server (not the server): the order job. An order asks for one equipment of
// ResEquipmentList (the n-th order made for the role takes row n, 1 or 2 of it; its name is text
// 201708 + 1..3) and pays coins (its basePrice a piece) and role exp (its score a piece; the role's
// level and exp pushed, as the GM's exp is). The login push and get new (407 -> 408) fill the list
// up to ConstantData 10404; refresh (403 -> 404)
// remakes one order; submit (405 -> 406) takes the goods from the bag (or, paying diamonds, the
// missing ones at their value a piece), pays the rewards (push 170) and is refused (status 1) when
// the role lacks them; the order list push (410) follows.
// Hero demands: each hero of the role (named by its config id, which the client looks up) asks for one equipment (the role's n-th demand takes row n,
// sent as its series, cfg / 100, and met with the series at the role's quality) and pays twice its basePrice in coins and its score in exp. The new
// list (441 -> 442) gives the heroes without a demand one (a hero just met or refused is back
// after DemandHeroAwaySeconds, the next update time); submit (443 -> 444) takes the goods and
// pays (push 170 first, then the reply) (nothing when the role lacks them), refuse drops the demand; then the server tells the client
// its next demand is ready (RPC push 180, GenerateDemandCompleted).
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const int OrderRefreshSeconds = 600;
    private const int OrderSubmitByDiamonds = 1;
    /// <summary>A hero whose demand was met or refused walks off the land and is back with a new one after this.</summary>
    private const int DemandHeroAwaySeconds = 20;

    private static OrderUnit MakeOrder(RoleState role, int id)
    {
        List<ResEquipment> equips = TableLoader.Instance.GetTableList<ResEquipmentList>() as List<ResEquipment>;
        int serial = ++role.MadeOrders;
        ResEquipment equip = equips[(serial - 1) % equips.Count];
        int count = 1 + (serial - 1) / equips.Count % 2;
        OrderUnit order = new OrderUnit { iOrderID = id, iOrderNameID = 1 + (serial - 1) % 3 };
        order.astOrderDemands.Add(new GoodInfo { iCfgID = equip.ID, iCount = count });
        order.astOrderRewards.Add(new GoodInfo { iCfgID = (int)Goods.ResourceType.Coin, iCount = equip.basePrice * count });
        order.astOrderRewards.Add(new GoodInfo { iCfgID = (int)Goods.ResourceType.RoleExp, iCount = equip.score * count });
        order.iOrderDemandsRef = order.astOrderDemands.Count;
        order.iOrderRewardsRef = order.astOrderRewards.Count;
        return order;
    }

    [MsgHandler(407)]
    private void OnOrderGetNew(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSMsg rsp = NewReply(req);
        rsp.stBody.stOrderGetNewRsp.astOrderList = FillOrders(role);
        session.Send(rsp);
    }

    /// <summary>Makes new orders up to ConstantData 10404 (also at login, for the list pushed then) and returns them.</summary>
    private List<OrderUnit> FillOrders(RoleState role)
    {
        List<OrderUnit> made = new List<OrderUnit>();
        int lastID = 0;
        role.Orders.ForEach(o => lastID = System.Math.Max(lastID, o.iOrderID));
        while (role.Orders.Count < ConstantData.GetValue(10404))
        {
            OrderUnit order = MakeOrder(role, ++lastID);
            role.Orders.Add(order);
            made.Add(order);
        }
        role.NextNewOrderTime = 0;
        Log("orders of " + role.Uid + ": " + made.Count + " new, " + role.Orders.Count + " in all");
        return made;
    }

    [MsgHandler(403)]
    private void OnOrderRefresh(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        int id = req.stBody.stOrderRefreshReq.iOrderID;
        int index = role.Orders.FindIndex(o => o.iOrderID == id);
        CSMsg rsp = NewReply(req);
        CSOrderRefreshRsp body = rsp.stBody.stOrderRefreshRsp;
        if (index < 0 || role.NextOrderRefreshTime > Now())
        {
            Log("order refresh " + id + ": " + (index < 0 ? "no such order" : "not yet") + ", refused");
            body.stOrder = index < 0 ? new OrderUnit { iOrderID = id } : role.Orders[index];
            body.uiNextRefreshTime = role.NextOrderRefreshTime;
            session.Send(rsp);
            return;
        }
        role.Orders[index] = body.stOrder = MakeOrder(role, id);
        role.NextOrderRefreshTime = body.uiNextRefreshTime = Now() + OrderRefreshSeconds;
        Log("order " + id + " refreshed: " + body.stOrder.astOrderDemands[0].iCount + " of " + body.stOrder.astOrderDemands[0].iCfgID);
        session.Send(rsp);
    }

    [MsgHandler(405)]
    private void OnOrderSubmit(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSOrderSubmitReq ask = req.stBody.stOrderSubmitReq;
        OrderUnit order = role.Orders.Find(o => o.iOrderID == ask.iOrderID);
        CSMsg rsp = NewReply(req);
        CSOrderSubmitRsp body = rsp.stBody.stOrderSubmitRsp;
        int diamonds = 0;
        bool enough = order != null;
        for (int i = 0; enough && i < order.astOrderDemands.Count; i++)
        {
            GoodInfo demand = order.astOrderDemands[i];
            int missing = demand.iCount - ItemCount(role, demand.iCfgID);
            if (missing > 0 && ask.iSubmitType == OrderSubmitByDiamonds)
            {
                diamonds += ((ResEquipment)TableLoader.Instance.GetEntry<ResEquipmentList>(demand.iCfgID)).value * missing;
            }
            else if (missing > 0)
            {
                enough = false;
            }
        }
        if (!enough || ItemCount(role, (int)Goods.ResourceType.Diamonds) < diamonds)
        {
            body.iSubmitStatus = 1;
            Log("order submit " + ask.iOrderID + ": " + (order == null ? "no such order" : enough ? "cannot pay " + diamonds + " diamonds" : "goods missing") + ", refused");
            session.Send(rsp);
            return;
        }

        List<int> changed = new List<int>();
        foreach (GoodInfo demand in order.astOrderDemands)
        {
            AddItem(role, demand.iCfgID, -System.Math.Min(demand.iCount, ItemCount(role, demand.iCfgID)));
            changed.Add(demand.iCfgID);
        }
        if (diamonds > 0)
        {
            AddItem(role, (int)Goods.ResourceType.Diamonds, -diamonds);
            changed.Add((int)Goods.ResourceType.Diamonds);
        }
        foreach (GoodInfo reward in order.astOrderRewards)
        {
            if (reward.iCfgID == (int)Goods.ResourceType.RoleExp)
            {
                GiveRoleExp(session, role, reward.iCount);
                continue;
            }
            AddItem(role, reward.iCfgID, reward.iCount);
            changed.Add(reward.iCfgID);
        }
        role.Orders.Remove(order);
        body.stOrderList.astObjGoodList = order.astOrderRewards;
        role.NextOrderSubmitTime = body.uiNextSubmitTime = Now();
        Log("order " + order.iOrderID + " submitted" + (diamonds > 0 ? " for " + diamonds + " diamonds" : "") + ": +" + order.astOrderRewards[0].iCount + " coins, +"
            + order.astOrderRewards[1].iCount + " exp; coins " + role.Money[0]);
        session.Send(rsp);
        PushGoods(session, role, changed);

        CSMsg push = NewMsg(410, role.Uid);
        CSOrderGetListRsp list = push.stBody.stOrderGetListRsp;
        list.astOrderList = role.Orders;
        list.iOrderListRef = role.Orders.Count;
        list.uiNextNewOrderTime = role.NextNewOrderTime;
        list.uiNextSubmitTime = role.NextOrderSubmitTime;
        list.uiNextRefreshTime = role.NextOrderRefreshTime;
        session.Send(push);
    }

    private static DemandUnit MakeDemand(RoleState role, HeroInfo hero)
    {
        List<ResEquipment> equips = TableLoader.Instance.GetTableList<ResEquipmentList>() as List<ResEquipment>;
        ResEquipment equip = equips[role.MadeDemands++ % equips.Count];
        DemandUnit demand = new DemandUnit { iUidHero = hero.iCfgID };
        demand.stDemandGood.iUidGood = equip.ID / 100;
        demand.stDemandGood.iCfgID = equip.ID;
        demand.stDemandGood.iCount = 1;
        demand.astDemandRewards.Add(new GoodInfo { iCfgID = (int)Goods.ResourceType.Coin, iCount = equip.basePrice * 2 });
        demand.astDemandRewards.Add(new GoodInfo { iCfgID = (int)Goods.ResourceType.RoleExp, iCount = equip.score });
        demand.iDemandRewardsRef = demand.astDemandRewards.Count;
        return demand;
    }

    [MsgHandler((int)CSMsgId.EN_MSGID_DEMAND_NEW_LIST_REQ)]
    private void OnDemandNewList(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSMsg rsp = NewReply(req);
        CSDemandNewListRsp body = rsp.stBody.stDemandNewListRsp;
        role.NextDemandUpdateTime = 0;
        foreach (HeroInfo hero in role.Heroes)
        {
            uint back;
            if (role.DemandHeroBackTime.TryGetValue(hero.iCfgID, out back) && back > Now())
            {
                role.NextDemandUpdateTime = role.NextDemandUpdateTime == 0 ? back : System.Math.Min(back, role.NextDemandUpdateTime);
            }
            else if (role.Demands.Find(d => d.iUidHero == hero.iCfgID) == null)
            {
                DemandUnit demand = MakeDemand(role, hero);
                role.Demands.Add(demand);
                body.astDemandList.Add(demand);
            }
        }
        body.iDemandListRef = body.astDemandList.Count;
        body.uiNextUpdateTime = role.NextDemandUpdateTime;
        Log("demands of " + role.Uid + ": " + body.astDemandList.Count + " new, " + role.Demands.Count + " in all");
        session.Send(rsp);
    }

    [MsgHandler((int)CSMsgId.EN_MSGID_DEMAND_SUBMIT_REQ)]
    private void OnDemandSubmit(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSDemandSubmitReq ask = req.stBody.stDemandSubmitReq;
        DemandUnit demand = role.Demands.Find(d => d.iUidHero == ask.iUidHero);
        CSMsg rsp = NewReply(req);
        CSDemandSubmitRsp body = rsp.stBody.stDemandSubmitRsp;
        GoodInfo want = demand == null ? null : demand.stDemandGood;
        // The client asks for the series at the role's quality of it (Demand.InitWithData), as the role makes it now.
        int wanted = want == null ? 0 : want.iUidGood * 100 + EquipQuality(role, want.iUidGood);
        if (demand == null || (ask.iSubmitType == (int)DemandSubmitType.Submit && ItemCount(role, wanted) < want.iCount))
        {
            Log("demand of hero " + ask.iUidHero + ": " + (demand == null ? "none" : "goods missing") + ", refused");
            session.Send(rsp);
            return;
        }
        role.Demands.Remove(demand);
        role.DemandHeroBackTime[demand.iUidHero] = Now() + DemandHeroAwaySeconds;
        List<int> changed = new List<int>();
        if (ask.iSubmitType == (int)DemandSubmitType.Submit)
        {
            AddItem(role, wanted, -want.iCount);
            changed.Add(wanted);
            foreach (GoodInfo reward in demand.astDemandRewards)
            {
                if (reward.iCfgID == (int)Goods.ResourceType.RoleExp)
                {
                    GiveRoleExp(session, role, reward.iCount);
                    continue;
                }
                AddItem(role, reward.iCfgID, reward.iCount);
                changed.Add(reward.iCfgID);
            }
            body.stDemandList.astObjGoodList = demand.astDemandRewards;
        }
        Log("demand of hero " + ask.iUidHero + (ask.iSubmitType == (int)DemandSubmitType.Submit ? " met: +" + demand.astDemandRewards[0].iCount + " coins" : " refused by the player"));
        PushGoods(session, role, changed);
        session.Send(rsp);
        CSMsg rpc = NewMsg(CSMsgID.CSMsgID_RpcNotify, role.Uid);
        rpc.stBody.stRpcNotifyRsp.iKey = (int)RpcCallID.GenerateDemandCompleted;
        session.Send(rpc);
    }
}
