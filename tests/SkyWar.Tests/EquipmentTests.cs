using System.Collections.Generic;
using UnityEngine;
using zenrelin;
using Xunit;

// The equipment jobs through their windows and TradeSys against the in-process server: the factory
// makes two equipments from the bag's steel plates, refuses a full queue and a make without material,
// finishes and hands over a make, which raises the rifle's quality (not the vest's, which has no next), and is upgraded level by level to its top, where the headquarters' upgrade window opens too; the store lists the bag by tab and race and puts equipment on
// sale at a price the sell window keeps in range; the market sells and refuses a price out of range.
public class EquipmentTests
{
    // Selects the role's building of that config as a tap on it does, and waits for its window.
    static Building Open(int cfgID, string window)
    {
        Building building = BuildingSys.Instance.GetExistingBuildingsByCfgId(cfgID)[0];
        building.GetActorComponent<BuildingComponent>().OnSelect(building);
        Assert.True(EngineLoop.RunUntil(() => UISys.Instance.GetWindow(window) != null && UISys.Instance.GetWindow(window).m_open, 5));
        return building;
    }

    static void Make()
    {
        GameSession.Run("click zhizao_window(Clone)/panelRight/right/Scroll View/EquipmentItem(Clone)");
        GameSession.Run("wait 0.3");
    }

    [Fact]
    public void TheFactoryMakesFromMaterialsAndRefusesAFullQueueAndMissingMaterial()
    {
        // At headquarters Lv3, which lets the factory reach its top level, Lv4.
        GameSession.Roles.Create(100505, "maker", null).Buildings[0].iLevel = 3;
        GameSession.Login(100505);
        Building factory = Open(2, "zhizao/zhizao_window");
        // The first tab lists all that the factory makes, the vest with the rifle.
        Assert.Contains("Vest", GameSession.Run("tree zhizao_window(Clone)/panelRight/right/Scroll View"));
        // An item's help button opens its make details: attributes and materials (bag/needed).
        GameSession.Run("click zhizao_window(Clone)/panelRight/right/Scroll View/EquipmentItem(Clone)/detail/help");
        GameSession.Shows("number \"Attack 10\"", "zhizao_resources_window(Clone)/panel/attribute");
        GameSession.Shows("number \"4/2\"", "zhizao_resources_window(Clone)/panel/demand");
        GameSession.Run("click zhizao_resources_window(Clone)/panel/close");
        Make();
        // The third tab (Armour) holds the vest.
        GameObject.Find("UIRoot").transform.Find("zhizao_window(Clone)/tabsParentTr").GetChild(2).GetComponent<EquipmentFactoryTabViewComponent>().OnClick();
        Make();
        EquipmentFactoryInfo info = EquipmentFactorySys.Instance.GetFactoryInfo(factory.m_SerialID, false);
        Assert.True(EngineLoop.RunUntil(() => info.BuildQueue.Count == 2, 5));
        Assert.Equal(0, BagSys.Instance.GetItemNumByID(20002));
        Make();
        GameSession.Shows("The production queue is full.", "general_tip_window(Clone)");

        GameSession.Run("click zhizao_window(Clone)/queueParentTr/QueueItem_0/box/build_frame/icon");
        GameSession.Run("click zhizao_tip_window(Clone)/panel/consume");
        Assert.True(EngineLoop.RunUntil(() => info.ProducedEquips.Count == 1 && info.BuildQueue.Count == 1, 5));
        // One rifle made fills its series' count (ResEquipmentList 100101): the rifle goes on to its next quality, shown in the upgrade window.
        GameSession.Shows("Good \"Good\"", "zhizao_Promote_window(Clone)/nameParent");
        Assert.Equal(2, EquipmentUpgradeMgr.Instance.GetCurrentQuality(1001));
        GameSession.Run("click zhizao_Promote_window(Clone)/WindowMask(Clone)");
        GameSession.Run("click zhizao_window(Clone)/queueParentTr/QueueItem_0/box/complete_frame/model");
        Assert.True(EngineLoop.RunUntil(() => EquipmentSys.Instance.m_equip2UserEquipMap[100101].Count == 2 && info.ProducedEquips.Count == 0, 5));
        Make();
        GameSession.Shows("Not enough materials.", "general_tip_window(Clone)");
        Assert.Single(info.BuildQueue);

        // The vest has no next quality: its count stays full and no upgrade is offered.
        GameSession.Run("click zhizao_window(Clone)/queueParentTr/QueueItem_0/box/build_frame/icon");
        GameSession.Run("click zhizao_tip_window(Clone)/panel/consume");
        GameSession.Shows("label \"1/1\"", "zhizao_window(Clone)/panelRight/right/Scroll View");
        Assert.Equal(1, EquipmentUpgradeMgr.Instance.GetCurrentQuality(1002));
        Assert.False(UISys.Instance.GetWindow("zhizao/zhizao_Promote_window").m_open);

        // The upgrade window shows each level's upgrade and its confirm starts it: Lv1 within the free
        // time, then for diamonds (GM console) up to Lv4, where the confirm says it is the top.
        const string left = "zhizao_window(Clone)/panelLeft/left/building_window_base/";
        GameSession.Run("click major_interface_window(Clone)/gm_btn");
        GameSession.Run("type gm_ui_window(Clone)/inputField setmoney 10020 100");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        UISys.Instance.CloseWindow("gm_ui_window", WindowFlag.None);
        string[] prices = { "200", "400", "800", "1600" }, times = { "00:01:00", "00:10:00", "00:30:00", "01:00:00" };
        for (int level = 1; level <= 4; level++)
        {
            Open(2, "zhizao/zhizao_window");
            GameSession.Run("click " + left + "upgrade_btn");
            GameSession.Shows("Text2 \"Lv" + (level + 1) + "\"", "zhizao_upgrade_window(Clone)/panel/title");
            GameSession.Shows("Text \"" + prices[level - 1] + "\"", "zhizao_upgrade_window(Clone)/panel/determine");
            GameSession.Shows("Text \"" + times[level - 1] + "\"", "zhizao_upgrade_window(Clone)/panel/time");
            GameSession.Run("click zhizao_upgrade_window(Clone)/panel/determine");
            if (level == 4)
                break;
            Assert.True(EngineLoop.RunUntil(() => factory.Info.IsUpgrading, 5));
            Open(2, "zhizao/zhizao_window");
            GameSession.Run("click " + left + (level == 1 ? "free_btn" : "finish_btn"));
            if (level > 1)
                GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
            Assert.True(EngineLoop.RunUntil(() => factory.Info.Level == level + 1, 5));
        }
        GameSession.Shows("This building cannot be upgraded further.", "general_tip_window(Clone)");
        Assert.False(factory.Info.IsUpgrading);

        // The headquarters at its top level, Lv3: its upgrade window shows the limits as they stay.
        GameSession.Run("click Building/homebase(Clone)");
        GameSession.Run("click HomeBaseInfo_ui_window(Clone)/panelLeft/left/building_window_base/upgrade_btn");
        GameSession.Shows("Resource buildings: 2\"", "HomeBaseUpgrade_ui_window(Clone)/panel/res_limit");
    }

    [Fact]
    public void BuyingFromTheMarketPutsTheEquipmentInTheBagAndABadPriceIsRefused()
    {
        GameSession.Login(100502);
        var trade = TradeSys.Instance;
        List<TradeInfo> offers = null;
        trade.RequestTradeItems((int)EquipMajorType.Equip, (ok, err, list) => offers = list);
        Assert.True(EngineLoop.RunUntil(() => offers != null, 5));
        TradeInfo vest = offers.Find(t => t.GoodsInfo.Equip.Equip.ID == 100201);
        Assert.Equal(100, vest.Price);

        int gold = BagSys.Instance.GetCoin();
        bool? bought = null;
        trade.RequestBuyTradeItem(vest, 1, (ok, err) => bought = ok);
        Assert.True(EngineLoop.RunUntil(() => bought != null && EquipmentSys.Instance.GetNumberOfEquip(vest.GoodsInfo.Equip.Equip) == 1, 5));
        Assert.True(bought.Value);
        Assert.Equal(gold - 100, BagSys.Instance.GetCoin());

        UserEquipment bagVest = EquipmentSys.Instance.m_equip2UserEquipMap[100201];
        bool? onSale = null;
        trade.RequestTradeOn(bagVest, 1, vest.GoodsInfo.Equip.Equip.maxPrice + 1, (ok, err, info) => onSale = ok);
        Assert.True(EngineLoop.RunUntil(() => onSale != null, 5));
        Assert.False(onSale.Value);
        Assert.Equal(1, bagVest.AvailableCount);

        // The main interface's Trade button opens the market at level 1; its close shuts it.
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/trade");
        GameSession.Shows("priceTxt \"100\"", "trade_ui_window(Clone)/panel/right/Scroll View");
        GameSession.Run("click trade_ui_window(Clone)/panel/close");
        GameSession.Shows("no active object", "trade_ui_window(Clone)");
    }

    [Fact]
    public void TheStoreListsTheBagByTabAndRaceAndPutsAnInspectedEquipmentOnSale()
    {
        GameSession.Login(100506);
        Open((int)BuildingID.Gongzuowu, "cangku/equipment_cangku_ui_window");
        const string list = "tree equipment_cangku_ui_window(Clone)/panelRight/right/Scroll View";
        Assert.Contains("Rifle", GameSession.Run(list));
        GameSession.Run("click equipment_cangku_ui_window(Clone)/panelRight/right/menu/equipment");
        Assert.DoesNotContain("EquipStoreItem", GameSession.Run(list));
        GameSession.Run("click equipment_cangku_ui_window(Clone)/panelRight/right/menu/weapon");
        GameSession.Run("click equipment_cangku_ui_window(Clone)/panelRight/right/choose/Terran");
        Assert.DoesNotContain("EquipStoreItem", GameSession.Run(list));
        GameSession.Run("click equipment_cangku_ui_window(Clone)/panelRight/right/choose/Terran");

        GameSession.Run("click equipment_cangku_ui_window(Clone)/panelRight/right/Scroll View/content/EquipStoreItem(Clone)/item0");
        GameSession.Shows("Power 20", "cangku_equipment_tips_window(Clone)");
        GameSession.Shows("text \"Attack 10\"", "cangku_equipment_tips_window(Clone)/panel/attr_box");
        GameSession.Run("click cangku_equipment_tips_window(Clone)/panel/btns/auction_btn");
        Assert.True(EngineLoop.RunUntil(() => UISys.Instance.GetWindow("trade/trade_shangjia_ui_window")?.m_open == true, 5));
        for (int i = 0; i < 9; i++)
            GameSession.Run("click trade_shangjia_ui_window(Clone)/increasePriceBtn");
        GameSession.Shows("priceTxt \"200\"", "trade_shangjia_ui_window(Clone)");
        GameSession.Run("click trade_shangjia_ui_window(Clone)/okBtn");
        UserEquipment rifle = EquipmentSys.Instance.m_equip2UserEquipMap[100101];
        Assert.True(EngineLoop.RunUntil(() => rifle.AvailableCount == 0, 5));
        GameSession.Run("wait 0.3");
        Assert.DoesNotContain("Rifle", GameSession.Run(list));
    }

    [Fact]
    public void CancellingTheHeadOfTwoMakesKeepsTheOtherAndReturnsTheMaterial()
    {
        GameSession.Login(100507);
        Building factory = Open(2, "zhizao/zhizao_window");
        EquipmentFactoryInfo info = EquipmentFactorySys.Instance.GetFactoryInfo(factory.m_SerialID, false);
        Make();
        Make();
        Assert.True(EngineLoop.RunUntil(() => info.BuildQueue.Count == 2, 5));
        GameSession.Run("click zhizao_window(Clone)/queueParentTr/QueueItem_0/box/build_frame/icon");
        GameSession.Run("click zhizao_tip_window(Clone)/panel/cancel");
        Assert.True(EngineLoop.RunUntil(() => BagSys.Instance.GetItemNumByID(20002) == 2, 5));
        GameSession.Run("wait 0.3");
        Assert.Single(info.BuildQueue);
    }
}
