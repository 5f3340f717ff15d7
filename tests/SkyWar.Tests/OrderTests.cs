using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Orders and hero demands: the orders pushed at login, submitting one through
// OrderSystem and an order whose goods the role lacks; meeting a hero's demand through DemandSystem,
// against the in-process game server (GameSession).
public class OrderTests
{
    [Fact]
    public void SubmittingAnOrderTakesItsGoodsAndPaysItsRewardsAndOneWithoutGoodsIsRefused()
    {
        GameSession.Login(100921);
        var orders = TCoreSystem<OrderSystem>.Instance;
        var bag = TCoreSystem<BagSys>.Instance;
        Assert.True(EngineLoop.RunUntil(() => orders.GetAllOrders().Count == 5, 5));
        // Order 1 asks for the role's one rifle, order 2 for a vest it does not have.
        Order rifle = orders.GetOrder(1), vest = orders.GetOrder(2);
        Assert.True(rifle.IsSatisfied());
        Assert.False(vest.IsSatisfied());
        int coins = bag.GetItemNumByID(10000);

        bool? ok = null;
        string error = null;
        orders.RequestSubmitOrder(vest, false, (succ, err, rewards) => { ok = succ; error = err; });
        Assert.True(EngineLoop.RunUntil(() => ok != null, 5));
        Assert.False(ok);
        Assert.Equal("Order failed.", error);
        Assert.NotNull(orders.GetOrder(2));

        List<Goods> got = null;
        ok = null;
        orders.RequestSubmitOrder(rifle, false, (succ, err, rewards) => { ok = succ; got = rewards; });
        Assert.True(EngineLoop.RunUntil(() => ok != null, 5));
        Assert.True(ok);
        Assert.Equal(rifle.RewardCoin, got.Find(g => g.IsCoin).Count);
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10000) == coins + rifle.RewardCoin, 5));
        Assert.Equal(0, TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(rifle.DemandsList[0].Equip.Equip));
        // The freed place is filled again (407).
        Assert.True(EngineLoop.RunUntil(() => orders.GetAllOrders().Count == 5 && orders.GetOrder(1) == null, 5));
    }

    [Fact]
    public void MeetingAHeroDemandTakesTheGoodsPaysAndTheServerBringsTheNextDemand()
    {
        GameSession.Login(100922);
        var demands = TCoreSystem<DemandSystem>.Instance;
        var equips = TCoreSystem<EquipmentSys>.Instance;
        Assert.True(EngineLoop.RunUntil(() => demands.GetAllDemands().Count == 4, 5));
        // Demands alternate rifle and vest; the role has one rifle.
        Demand demand = demands.GetAllDemands().Find(d => equips.GetNumberOfEquip(d.DemandGoods.Equip.Equip) > 0);
        int hero = demand.Id, coins = TCoreSystem<BagSys>.Instance.GetItemNumByID(10000);
        zenrelin.ResEquipment wanted = demand.DemandGoods.Equip.Equip;

        List<Goods> got = null;
        demands.RequestSubmitDemand(demand, (succ, err, rewards) => got = rewards);
        Assert.True(EngineLoop.RunUntil(() => got != null, 5));
        Assert.Equal(wanted.basePrice * 2, got.Find(g => g.IsCoin).Count);
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<BagSys>.Instance.GetItemNumByID(10000) == coins + wanted.basePrice * 2, 5));
        Assert.Equal(0, equips.GetNumberOfEquip(wanted));
        // The freed hero gets its next demand (the fifth made: a rifle again).
        Assert.True(EngineLoop.RunUntil(() => demands.GetDemand(hero) != null, 5));
    }
}
