using SkyWarProto;
using UnityEngine;
using Xunit;

// Mail: the menu's mail button lists the role's mails (422), a mail's detail (428) shows its
// attachments and claiming them (424) adds them to the bag; then the claim button is gone, and the
// server refuses another claim (error push 8). A troop's attack on a role's city mails its battle report
// (421) to the attacker, whose detail opens the fight record, and to the defender; Read all (430) on the
// Reports tab marks the reports read.
public class MailTests
{
    [Fact]
    public void TheWelcomeMailIsClaimedOnceAndASecondClaimIsRefused()
    {
        GameSession.Login(100901);
        var bag = TCoreSystem<BagSys>.Instance;
        int gold = bag.GetItemNumByID(10000);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/mail");
        // The window opens on the tab it last showed: the system mails are the first.
        GameSession.Run("click mail_ui_window(Clone)/TabCtrl/tab1");
        GameSession.Shows("text_theme \"Welcome\"", "mail_ui_window(Clone)/panel/scroll_view");
        GameSession.Shows("text_theme \"Mail rules\"", "mail_ui_window(Clone)/panel/scroll_view");

        GameSession.Run("click mail_ui_window(Clone)/panel/scroll_view/Cell_0");
        GameSession.Run("wait 1");
        GameSession.Shows("content \"Welcome, commander 100901. Your supplies are attached.\"", "mail_detail_window(Clone)");
        GameSession.Run("click mail_detail_window(Clone)/panel/btn_pick");
        Assert.True(EngineLoop.RunUntil(() => bag.GetItemNumByID(10000) == gold + 1000, 5));

        Assert.DoesNotContain("btn_pick", GameSession.Run("tree mail_detail_window(Clone)"));
        var brief = TCoreSystem<MailSys>.Instance.GetMails(1).Find(m => m.sztitle == "Welcome");
        bool answered = false;
        TCoreSystem<MailSys>.Instance.SendPickItems(brief, () => answered = true);
        Assert.Contains("This mail has nothing to claim.", GameSession.Run("wait 1"));
        Assert.False(answered);
        Assert.Equal(gold + 1000, bag.GetItemNumByID(10000));
        GameSession.Run("click mail_detail_window(Clone)/panel/btn_close");
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_close");
    }

    [Fact]
    public void AnAttackOnACityMailsItsBattleReportWithTheFightRecordToBothRoles()
    {
        // Role B's city (its protection over) is guarded by its first troop: two level 1 heroes (100 hp,
        // 20 attack, 10 defence) like the attacker's, striking for 15: the attacker's first hero falls in
        // round 4 with B's, its second wins in round 10 with 25 of the troop's 200 hp left.
        GameSession.Login(100906);
        BMCityBase target = GameSession.Roles.Find(100906).City;
        target.uiABTime = 0;
        WorldTests.EnterWorld(100905);
        WorldTests.Tap(target.stPos.ix, target.stPos.iy);
        GameSession.Run("click city_ui_window(Clone)/othersInfoObj/attackBtn");
        GameSession.Run("click world_troops_window(Clone)/panel/player/Attack_btn");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<MailSys>.Instance.m_report_unread_num > 0, 15), "no battle report");

        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/mail");
        GameSession.Run("wait 1");
        GameSession.Run("click mail_ui_window(Clone)/TabCtrl/tab2");
        GameSession.Shows("text_theme \"You attacked 100906\"", "mail_ui_window(Clone)/panel/scroll_view");
        GameSession.Shows("victory", "mail_ui_window(Clone)/panel/scroll_view");
        // Read all on the Reports tab marks the reports read: their badge goes.
        Assert.Contains("hint", GameSession.Run("tree mail_ui_window(Clone)/panel/Tab/btn_report"));
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_all_tags");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<MailSys>.Instance.m_report_unread_num == 0, 5), "reports still unread");
        Assert.DoesNotContain("hint", GameSession.Run("tree mail_ui_window(Clone)/panel/Tab/btn_report"));
        GameSession.Run("click mail_ui_window(Clone)/panel/scroll_view/Cell_0");
        GameSession.Shows("Round 10", "fight_record_window(Clone)");
        string record = GameSession.Run("tree fight_record_window(Clone)");
        Assert.Contains("hp \"25/200\"", record);
        Assert.Contains("hp \"0/200\"", record);
        Assert.Contains("Defender: Dax loses 15 HP (85 left).", record);
        GameSession.Run("click fight_record_window(Clone)/panel/btn_close");
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_close");

        // B finds the fight in its Reports tab, as the defence.
        GameSession.Login(100906);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/mail");
        GameSession.Run("wait 1");
        GameSession.Run("click mail_ui_window(Clone)/TabCtrl/tab2");
        GameSession.Shows("text_theme \"lord100905 attacked you\"", "mail_ui_window(Clone)/panel/scroll_view");
        string cell = GameSession.Run("tree mail_ui_window(Clone)/panel/scroll_view");
        Assert.Contains("text_state \"Defence\"", cell);
        Assert.Contains("defeated", cell);
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_close");
    }
}
