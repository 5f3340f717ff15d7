using UnityEngine;
using Xunit;

// Heroes: recruiting through HeroRecruitSys, star-up and the equipment slots through the hero
// windows, against the in-process game server (GameSession).
public class HeroTests
{
    [Fact]
    public void GoldRecruitsGiveTheMissingHeroesThenSoulsUntilNoDrawIsLeft()
    {
        GameSession.Login(100911);
        var recruit = TCoreSystem<HeroRecruitSys>.Instance;
        var bag = TCoreSystem<BagSys>.Instance;
        bool opened = false;
        recruit.SafeOpenRecruitWindow(() => opened = true);
        Assert.True(EngineLoop.RunUntil(() => opened, 5));
        int coins = bag.GetItemNumByID(10000), souls = bag.GetItemNumByID(20003);

        // Gold draws: 5 a day (the role's recruit info), 500 coins each at office level 1.
        for (int i = 0; i < 5; i++)
        {
            bool done = false;
            recruit.SendRecruit(HeroRecruitSys.RecruitType.GoldRecruit, () => done = true);
            Assert.True(EngineLoop.RunUntil(() => done, 5));
        }
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10000) == coins - 2500, 5));
        // The pool (ResRatedropList 1) gives Ada (101), then Brutus (102), then Ada's souls.
        Assert.NotNull(TCoreSystem<HeroSys>.Instance.GetHeroWithCfgID(101));
        Assert.NotNull(TCoreSystem<HeroSys>.Instance.GetHeroWithCfgID(102));
        // A recruit joins with full health (the Health the client computes for it), so it carries its load.
        Hero ada = TCoreSystem<HeroSys>.Instance.GetHeroWithCfgID(101).data;
        Assert.Equal(ada.m_hero_attr.m_total_value.Health, ada.HP);
        Assert.True(ada.GetLoads() > 0);
        Assert.Equal(souls + 30, bag.GetItemNumByID(20003));

        // A sixth draw is refused by the client: no request, no cost.
        recruit.SendRecruit(HeroRecruitSys.RecruitType.GoldRecruit, null);
        GameSession.Shows("No recruits left.", "general_tip_window(Clone)");
        GameSession.Run("wait 1");
        Assert.Equal(coins - 2500, bag.GetItemNumByID(10000));
    }

    [Fact]
    public void StarUpPaysTheSoulsAndALockedSlotIsRefused()
    {
        GameSession.Login(100912);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/hero");
        GameSession.Run("click hero_ui_window(Clone)/scroll_view/hero_0");
        var info = (HandleHeroInfoWindow)TCoreSystem<UISys>.Instance.GetWindow("hero/hero_info_ui_window");
        Assert.NotNull(info);
        Hero hero = TCoreSystem<HeroSys>.Instance.GetHeroList()[0];
        Assert.Equal(1, hero.m_star_level);
        // The attribute tab and the second equipment set (the server keeps the choice).
        GameSession.Run("click hero_info_ui_window(Clone)/panel/right/menu/attr_info");
        GameSession.Shows("Text \"Health ", "hero_info_ui_window(Clone)/panel/right/scroll_view");
        GameSession.Run("click hero_info_ui_window(Clone)/panel/left/suit_ico/suit_1");
        Assert.True(EngineLoop.RunUntil(() => hero.m_suit == 1, 5));
        GameSession.Run("click hero_info_ui_window(Clone)/panel/right/menu/star_info");
        GameSession.Run("click hero_info_ui_window(Clone)/panel/right/star_info/star_up_btn");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => hero.m_star_level == 2, 5));
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<BagSys>.Instance.GetItemNumByID(20003) == 10, 5));
        // The wake-up window takes the hero's uid as its config id: it shows that hero.
        GameSession.Shows(">" + hero.m_id_cfg.Name + "<", "hero_wake_up_window(Clone)/Panel/hero/quality/name");

        // The second slot opens at hero level 2 (ResEquipSlotList); the level 1 hero gets the tip.
        GameSession.Run("wait 1");
        GameSession.Run("click hero_info_ui_window(Clone)/panel/left/equipment/equipment1/equip_slot");
        GameSession.Shows("Unlocks at hero Lv 2", "general_tip_window(Clone)");
    }
}
