using UnityEngine;
using Xunit;

// Building on the main land: shop -> placement (MainLandSys build mode) -> build request (211) ->
// the new building on the land, the price off the top bar; a taken place is refused by the client;
// then moved (edit mode, 213; a tap on another building moves that one instead); a second kind is
// built, and a kind at its headquarters limit refused.
public class BuildingTests
{
    [Fact]
    public void BuildingFromTheShopPaysItsPriceAndATakenPlaceOrAFullKindIsRefused()
    {
        GameSession.Login(100931);
        var bag = TCoreSystem<BagSys>.Instance;
        int gold = bag.GetItemNumByID(10000);
        const string shop = "major_interface_window(Clone)/panelButtom/game_sys/container/panel/shop";

        // The oil well (resource tab) placed on the home base: refused, nothing sent.
        GameSession.Run("click " + shop);
        GameSession.Run("click shopping_ui_window(Clone)/menu/menu_2");
        GameSession.Run("click shopping_ui_window(Clone)/m_scroller/BuildingShopItem(Clone)");
        Assert.Contains("tapped", GameSession.Run("click Building/homebase(Clone)"));
        GameSession.Run("click build_window(Clone)/confirm");
        GameSession.Shows("This place is taken.", "general_tip_window(Clone)");
        GameSession.Run("click build_window(Clone)/cancel");
        Assert.Null(GameObject.Find("Building/oilwell(Clone)"));

        // At its own cell the server builds it and takes its price.
        GameSession.Run("click " + shop);
        GameSession.Run("click shopping_ui_window(Clone)/menu/menu_2");
        GameSession.Run("click shopping_ui_window(Clone)/m_scroller/BuildingShopItem(Clone)");
        GameSession.Run("click build_window(Clone)/confirm");
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10000) == gold - 1000, 5));
        Assert.NotNull(GameObject.Find("Building/oilwell(Clone)"));
        GameSession.Run("wait 2");
        GameSession.Shows("num \"" + (gold - 1000) + "\"", "TopBarWindow(Clone)/gold");

        // Moved (the building window's move button) to a free cell by the road: the server keeps the new place.
        // While the oil well moves, the headquarters tapped can't be moved (a tip); the weapon factory tapped
        // is moved instead, the well back at its place.
        GameSession.Run("click Building/oilwell(Clone)");
        GameSession.Run("click ResBuilding_ui_window(Clone)/panelLeft/left/building_window_base/move_btn");
        GameSession.Run("click RoadPoint/Corner3");
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Shows("This building cannot be moved.", "general_tip_window(Clone)");
        GameSession.Run("click Building/factory(Clone)");
        BuildingViewComponent well = BuildingSys.Instance.GetExistingBuildingsByCfgId(10)[0].BuildingViewComponent;
        Assert.Equal(new[] { 18, 10 }, new[] { well.m_LogicX, well.m_LogicY });
        GameSession.Run("click RoadPoint/Corner3");
        GameSession.Run("click move_building_window(Clone)/ok");
        Assert.True(EngineLoop.RunUntil(() => GameSession.Roles.Find(100931).Buildings.Exists(b => b.iUidBuilding % 1000 == 2 && b.iX == 4 && b.iY == -4), 5));

        // A second weapon factory (production tab; two at headquarters Lv 1); a second oil well waits for Lv 2.
        GameSession.Run("click " + shop);
        GameSession.Run("click shopping_ui_window(Clone)/menu/menu_1");
        GameSession.Run("click shopping_ui_window(Clone)/m_scroller/BuildingShopItem(Clone)");
        GameSession.Run("click build_window(Clone)/confirm");
        Assert.True(EngineLoop.RunUntil(() => BuildingSys.Instance.GetExistingBuildingsByCfgId(2).Count == 2 && bag.GetItemNumByID(10000) == gold - 1200, 5));
        GameSession.Run("click " + shop);
        GameSession.Run("click shopping_ui_window(Clone)/menu/menu_2");
        GameSession.Run("click shopping_ui_window(Clone)/m_scroller/BuildingShopItem(Clone)");
        GameSession.Shows("Requires Headquarters Lv 2.", "general_tip_window(Clone)");
    }

    // Upgrade from the building window: the server takes the cost, cancel refunds it, the free
    // finish (within the free time) raises the level at once; too few coins is refused by the client;
    // past the free time finishing costs diamonds (GM console), refused by the client without them.
    [Fact]
    public void UpgradeIsPaidRefundedOnCancelFinishedFreeOrForDiamondsAndRefusedWithoutCoins()
    {
        GameSession.Roles.Create(100933, "builder", null).Money[0] = 300;
        GameSession.Login(100933);
        var bag = TCoreSystem<BagSys>.Instance;
        BuildingInfo homebase = TCoreSystem<BuildingSys>.Instance.GetHomeBase().Info;
        const string info = "HomeBaseInfo_ui_window(Clone)/panelLeft/left/building_window_base/";
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Run("click " + info + "upgrade_btn");
        // The limits are the shop's: one oil well at Lv1, one more at Lv2.
        GameSession.Shows("Resource buildings: 1 (+1)", "HomeBaseUpgrade_ui_window(Clone)/panel/res_limit");
        GameSession.Run("click HomeBaseUpgrade_ui_window(Clone)/panel/upgrade_btn");
        Assert.True(EngineLoop.RunUntil(() => homebase.IsUpgrading && bag.GetItemNumByID(10000) == 100, 5));
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Run("click " + info + "cancle_btn");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => !homebase.IsUpgrading && bag.GetItemNumByID(10000) == 300, 5));

        GameSession.Run("click " + info + "upgrade_btn");
        GameSession.Run("click HomeBaseUpgrade_ui_window(Clone)/panel/upgrade_btn");
        Assert.True(EngineLoop.RunUntil(() => homebase.IsUpgrading, 5));
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Run("click " + info + "free_btn");
        Assert.True(EngineLoop.RunUntil(() => homebase.Level == 2, 5));
        // Lv2 allows a second oil well: the shop button shows its mark.
        Assert.True(EngineLoop.RunUntil(() => GameObject.Find("major_interface_window(Clone)/panelButtom/game_sys/container/panel/shop/tip") != null, 5));
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Shows("level \"Lv2\"", info + "building_name");

        // Level 2 costs 400 coins: refused, nothing sent.
        GameSession.Run("click " + info + "upgrade_btn");
        GameSession.Run("click HomeBaseUpgrade_ui_window(Clone)/panel/upgrade_btn");
        GameSession.Shows("Not enough", "general_tip_window(Clone)");
        GameSession.Run("wait 1");
        Assert.False(homebase.IsUpgrading);

        // With 400 coins it takes 600 s: finish now costs 17 diamonds, refused with none, then paid.
        GameSession.Run("click major_interface_window(Clone)/gm_btn");
        GameSession.Run("type gm_ui_window(Clone)/inputField setmoney 10000 400");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10000) == 400, 5));
        GameSession.Run("click HomeBaseUpgrade_ui_window(Clone)/panel/upgrade_btn");
        Assert.True(EngineLoop.RunUntil(() => homebase.IsUpgrading, 5));
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Run("click " + info + "finish_btn");
        GameSession.Shows(TextData.GetText(100010), "general_tip_window(Clone)");
        GameSession.Run("type gm_ui_window(Clone)/inputField setmoney 10020 100");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10020) == 100, 5));
        GameSession.Run("click " + info + "finish_btn");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => homebase.Level == 3 && bag.GetItemNumByID(10020) == 83, 5));
    }

    // An oil well that has produced for three hours (6000 an hour, full at 1000) is upgraded (free
    // within the free time): from then it makes 12000 an hour up to 2000, and the count its window
    // shows is what a collect through its bubble gives (the server's amount, within a second's
    // output: the client's clock may be a second behind); right after, below the minimum, the bubble is gone.
    [Fact]
    public void AnUpgradedOilWellsCollectAddsTheCountItShowsAndNotBelowTheMinimum()
    {
        RoleState role = GameSession.Roles.Create(100934, "miner", null);
        int well = role.AddBuilding(10, 18, 10).iUidBuilding;
        role.BuildingMakeInfos.Add(new SkyWarProto.BuildingMakeInfo { iUidBuilding = well, uiTimeMakeStart = (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 3600 });
        GameSession.Login(100934);
        var bag = TCoreSystem<BagSys>.Instance;
        BuildingInfo info = TCoreSystem<BuildingSys>.Instance.GetBuildingInfo(well);
        const string window = "ResBuilding_ui_window(Clone)/panelLeft/left/building_window_base/";
        GameSession.Run("click Building/oilwell(Clone)");
        GameSession.Run("click " + window + "upgrade_btn");
        GameSession.Run("click ResBuilding_upgrade_window(Clone)/panel/upgrade_btn");
        Assert.True(EngineLoop.RunUntil(() => info.IsUpgrading, 5));
        GameSession.Run("click Building/oilwell(Clone)");
        GameSession.Run("click " + window + "free_btn");
        Assert.True(EngineLoop.RunUntil(() => info.Level == 2, 5));

        GameSession.Run("wait 3");
        GameSession.Run("click Building/oilwell(Clone)");
        string shown = GameSession.Run("tree ResBuilding_ui_window(Clone)/panelRight/right/capacity/number");
        int count = int.Parse(System.Text.RegularExpressions.Regex.Match(shown, "\"(\\d+)/2000\"").Groups[1].Value);
        Assert.True(count > 1000, shown);
        int oil = bag.GetItemNumByID(10001);
        Assert.Contains("clicked", GameSession.Run("click HudPanel/buildingOutput/building_output(Clone)/icon"));
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10001) > oil, 5));
        Assert.InRange(bag.GetItemNumByID(10001) - oil - count, -4, 4);
        GameSession.Run("click ResBuilding_ui_window(Clone)/panelRight/right/close_btn");
        Assert.Null(GameObject.Find("HudPanel/buildingOutput/building_output(Clone)"));
    }
}
