using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Orders and hero demands: the orders pushed at login, submitting one through
// OrderSystem and an order whose goods the role lacks; meeting a hero's demand through DemandSystem and through its bubble and the demand window,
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
        // The main interface's Orders button opens them at level 1; the window's close shuts it.
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/order");
        GameSession.Shows("orderNameTxt \"Garrison supply\"", "order_ui_window(Clone)");
        // A met order offers no diamonds; the vest's order offers them at its price.
        Assert.DoesNotContain("useDiamondsToggle", GameSession.Run("tree order_ui_window(Clone)"));
        GameSession.Run("click order_ui_window(Clone)/m_orderScrollView/Viewport/Content/OrderItemView(Clone)#2");
        int price = orders.GetOrder(2).GetDiamondsPriceToSatisfyLeftDemands();
        GameSession.Shows("useDiamondsToggle\n  useDiamondSubmitTipTxt \"Submit now for " + price + " diamonds\"", "order_ui_window(Clone)/useDiamondSubmitTipObj");
        GameSession.Run("click order_ui_window(Clone)/panelRight/right/close_btn");
        GameSession.Shows("no active object", "order_ui_window(Clone)");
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
        GameSession.Shows("number \"" + rifle.RewardExp + "/100\"", "major_interface_window(Clone)/information/panel");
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
        int hero = demand.Id, exp = demand.RewardExp, coins = TCoreSystem<BagSys>.Instance.GetItemNumByID(10000);
        zenrelin.ResEquipment wanted = demand.DemandGoods.Equip.Equip;

        List<Goods> got = null;
        demands.RequestSubmitDemand(demand, (succ, err, rewards) => got = rewards);
        Assert.True(EngineLoop.RunUntil(() => got != null, 5));
        Assert.Equal(wanted.basePrice * 2, got.Find(g => g.IsCoin).Count);
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<BagSys>.Instance.GetItemNumByID(10000) == coins + wanted.basePrice * 2, 5));
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<RoleSys>.Instance.RoleExp == exp, 5));
        Assert.Equal(0, equips.GetNumberOfEquip(wanted));
        // The freed hero is away for the server's time, then gets its next demand (the fifth made).
        EngineLoop.RunFor(3);
        Assert.Null(demands.GetDemand(hero));
        Assert.True(EngineLoop.RunUntil(() => demands.GetDemand(hero) != null, 25));
    }

    [Fact]
    public void TheHerosOnTheLandShowTheirDemandsAndHandingOverTheOwnedOneSendsItsHeroAway()
    {
        GameSession.Login(100923);
        Transform bubbles = GameObject.Find("HudPanel").transform.Find("heroDemand");
        Assert.True(EngineLoop.RunUntil(() => bubbles.childCount == 4, 30), "the heroes did not reach the counter");
        // The role has one rifle: the bubbles of rifle demands show the tick.
        int n = 1;
        while (!bubbles.GetChild(n - 1).Find("okObj").gameObject.activeSelf)
            n++;
        GameSession.Run("click HudPanel/heroDemand/demand_talk_view(Clone)#" + n + "/icon");
        var window = TCoreSystem<UISys>.Instance.GetWindow("Task/demand_ui_window") as HandleDemandWindow;
        Assert.Contains("Rifle", window.equipNameTxt.text);
        int coins = TCoreSystem<BagSys>.Instance.GetItemNumByID(10000) + int.Parse(window.coinTxt.text);
        GameSession.Run("click demand_ui_window(Clone)/right/exist/submit");
        Assert.True(EngineLoop.RunUntil(() => bubbles.childCount == 3 && TCoreSystem<BagSys>.Instance.GetItemNumByID(10000) == coins, 5));
        // No rifle is left: no bubble shows the tick any more.
        for (int i = 0; i < 3; i++)
            Assert.False(bubbles.GetChild(i).Find("okObj").gameObject.activeSelf);
    }
}
