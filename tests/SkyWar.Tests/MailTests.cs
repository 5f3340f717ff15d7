using System.IO;
using System.IO.Compression;
using SkyWarProto;
using Xunit;

// Mail: the menu's mail button lists the role's mails (422), a mail's detail (428) shows its
// attachments and claiming them (424) adds them to the bag; then the claim button is gone, and the
// server refuses another claim (error push 8). A battle report's detail opens its fight record.
public class MailTests
{
    [Fact]
    public void TheWelcomeMailIsClaimedOnceAndASecondClaimIsRefused()
    {
        GameSession.Login(100901);
        var bag = TCoreSystem<BagSys>.Instance;
        int gold = bag.GetItemNumByID(10000);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/mail");
        GameSession.Run("wait 1");
        string list = GameSession.Run("tree mail_ui_window(Clone)/panel/scroll_view");
        Assert.Contains("text_theme \"Welcome\"", list);
        Assert.Contains("text_theme \"Mail rules\"", list);

        GameSession.Run("click mail_ui_window(Clone)/panel/scroll_view/Cell_0");
        GameSession.Run("wait 1");
        Assert.Contains("content \"Welcome, commander 100901. Your supplies are attached.\"", GameSession.Run("tree mail_detail_window(Clone)"));
        GameSession.Run("click mail_detail_window(Clone)/panel/btn_pick");
        GameSession.Run("wait 1");
        Assert.Equal(gold + 1000, bag.GetItemNumByID(10000));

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
    public void ABattleReportOpensItsFightRecord()
    {
        // A won attack, as the server logs a battle: hero 1 strikes hero 2 once in round 1.
        var log = new BattleLogSnapshoot();
        log.stbattleData.astheros.Add(new BatHeroSnapshoot { iuidBatHero = 1, icfgID = 101, clevel = 1, iCurHP = 100, iMaxHP = 100 });
        log.stbattleData.astheros.Add(new BatHeroSnapshoot { iuidBatHero = 2, icfgID = 102, clevel = 1, iCurHP = 100, iMaxHP = 100, ccampUid = 1 });
        log.stbattleData.iherosRef = 2;
        log.astbatOrder.Add(new BatOrder { ceLogType = (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_ROUND });
        log.astround.Add(new BatLogRound { cid = 1 });
        var hit = new BatLogAffected { cuidHero = 2, iheroProEditRef = 1 };
        hit.astheroProEdit.Add(new BatLogHeroProEdit { cuidHero = 2, ivalue = 40 });
        var strike = new BatLogBuffTigger { unuidBuff = 1, icfgID = 1, cfatherHero = 1, ccarrierHero = 1, ctriggerHero = 1, cround = 1, iaffectedListRef = 1 };
        strike.astaffectedList.Add(hit);
        log.astbatOrder.Add(new BatOrder { ceLogType = (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_BuffTigger });
        log.astbuffTigger.Add(strike);
        var data = log.stbattleData;
        for (int camp = 0; camp < 2; camp++)
        {
            var troop = new BatTroops { iplayersRef = 1 };
            troop.astplayers.Add(new BatPlayer { szname = camp == 0 ? "reporter" : "Raider", iuidRole = camp == 0 ? 100905 : 0, aibatHeroList = { camp + 1 }, ibatHeroListRef = 1 });
            data.asttroops.Add(troop);
            data.astBatEndTroops.Add(new BatEndTroops { ihp = camp == 0 ? 100 : 40, ihpMax = 100 });
        }
        data.itroopsRef = data.iBatEndTroopsRef = 2;
        data.astBatEndHeros.AddRange(data.astheros);
        data.iBatEndHerosRef = 2;
        var buffer = new byte[1 << 16];
        var writer = new DrWriteBuf(buffer, buffer.Length);
        log.pack(writer);
        var packed = new MemoryStream();
        using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal))
            zlib.Write(buffer, 0, writer.GetUsedSize());
        var report = new CSMailContent();
        report.stbrief = new CSMailBriefInfo { uimail_id = 1, uitype = 2, ibattype = 1, szenemy = "Raider", iresult = 1, ienmyHeadID = 102, uisendtime = (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
        foreach (byte b in packed.ToArray())
            report.stextra.acdata.Add((sbyte)b);
        lock (GameSession.Roles)
            if (GameSession.Roles.Find(100905) == null)
                GameSession.Roles.Create(100905, "reporter", null).Mails.Add(report);

        GameSession.Login(100905);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/mail");
        GameSession.Run("click mail_ui_window(Clone)/TabCtrl/tab2");
        GameSession.Run("wait 1");
        string list = GameSession.Run("tree mail_ui_window(Clone)/panel/scroll_view");
        Assert.Contains("text_theme \"You attacked Raider\"", list);
        Assert.Contains("victory", list);
        GameSession.Run("click mail_ui_window(Clone)/panel/scroll_view/Cell_0");
        GameSession.Run("wait 1");
        string record = GameSession.Run("tree fight_record_window(Clone)");
        Assert.Contains("hp \"40/100\"", record);
        Assert.Contains("Round 1", record);
        GameSession.Run("click fight_record_window(Clone)/panel/btn_close");
        GameSession.Run("click mail_ui_window(Clone)/panel/btn_close");
    }
}
