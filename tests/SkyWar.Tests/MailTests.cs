using UnityEngine;
using Xunit;

// Mail: the menu's mail button lists the role's mails (422), a mail's detail (428) shows its
// attachments and claiming them (424) adds them to the bag; then the claim button is gone, and the
// server refuses another claim (error push 8). A troop's attack on a city mails its battle report (421),
// whose detail opens the fight record; Read all (430) on the Reports tab marks the reports read.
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
    public void AnAttackOnACityMailsItsBattleReportWithTheFightRecord()
    {
        // The role's two level 1 heroes (100 hp, 20 attack, 10 defence) strike Sky Baron's one guard
        // for 15 each a round, it strikes back for 15: it falls in round 4, the heroes keep 155 of 200 hp.
        WorldTests.EnterWorld(100905);
        WorldTests.Tap(46, 53);
        GameSession.Run("click city_ui_window(Clone)/othersInfoObj/attackBtn");
        GameSession.Run("click world_troops_window(Clone)/panel/player/Attack_btn");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<MailSys>.Instance.m_report_unread_num > 0, 15), "no battle report");

        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/mail");
        GameSession.Run("wait 1");
        GameSession.Run("click mail_ui_window(Clone)/TabCtrl/tab2");
        GameSession.Shows("text_theme \"You attacked Sky Baron\"", "mail_ui_window(Clone)/panel/scroll_view");
        GameSession.Shows("victory", "mail_ui_window(Clone)/panel/scroll_view");
        // Read all on the Reports tab marks the reports read: their badge goes.
        Assert.Contains("hint", GameSession.Run("tree mail_ui_window(Clone)/panel/Tab/btn_report"));
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_all_tags");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<MailSys>.Instance.m_report_unread_num == 0, 5), "reports still unread");
        Assert.DoesNotContain("hint", GameSession.Run("tree mail_ui_window(Clone)/panel/Tab/btn_report"));
        GameSession.Run("click mail_ui_window(Clone)/panel/scroll_view/Cell_0");
        GameSession.Shows("Round 4", "fight_record_window(Clone)");
        string record = GameSession.Run("tree fight_record_window(Clone)");
        Assert.Contains("hp \"155/200\"", record);
        Assert.Contains("hp \"0/100\"", record);
        Assert.Contains("Defender: Fenn loses 15 HP (85 left).", record);
        Assert.Contains("Round 4", record);
        GameSession.Run("click fight_record_window(Clone)/panel/btn_close");
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_close");
    }
}
