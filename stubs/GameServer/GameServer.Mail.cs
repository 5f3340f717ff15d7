// Stand-in for the game server (not the server): the mail job. Each role keeps its mails
// (RoleState.Mails, CSMailContent: brief + attachments/battle log); list (422 -> 423), extract the
// attachments (424 -> 425), unread count (426 -> 427), detail (428 -> 429) and read all (430 -> 431).
// A new role gets two system mails; an attack on a city (GameServer.World) a battle report to the
// attacker and to the defending role, each pushed (421) if the role is logged in. An extract of a mail with nothing (left) attached is refused
// with the error push (8) and left unanswered.
using System.Collections.Generic;
using SkyWarProto;

public partial class GameServer
{
    /// <summary>CSMailBriefInfo.uitype (MailSys: 1 system mails, 2 battle reports).</summary>
    private const uint MailSystem = 1, MailReport = 2;
    /// <summary>Mails per list page (MailSys asks the next page from the count it holds).</summary>
    private const int MailPageSize = 10;
    /// <summary>Error push text: the mail has nothing (left) to extract.</summary>
    private const int TextNothingToExtract = 202118;

    /// <summary>A new role's first mails: the welcome, with coins and oil attached, and the mail rules.</summary>
    public static void AddWelcomeMail(RoleState role)
    {
        CSMailContent mail = NewMail(role, MailSystem);
        // No ResMailList row (uitextid 0): the client shows the server's texts, the brief's cut to its 29 bytes.
        mail.stbrief.sztitle = "Welcome";
        mail.stbrief.szsender = "System";
        mail.stextra.szcontent = "Welcome, commander " + role.Name + ". Your supplies are attached.";
        mail.stbrief.szabbcontent = mail.stextra.szcontent.Substring(0, 26) + "...";
        mail.stextra.astrewarditems.Add(new GoodInfo { iCfgID = 10000, iCount = 1000 });
        mail.stextra.astrewarditems.Add(new GoodInfo { iCfgID = 10001, iCount = 50 });
        mail.stextra.irewarditemsRef = 2;
        mail.stbrief.ihasattach = 1;

        mail = NewMail(role, MailSystem);
        mail.stbrief.sztitle = "Mail rules";
        mail.stbrief.szsender = "System";
        mail.stextra.szcontent = "Mails are kept for 7 days. Claim attachments before they expire.";
        mail.stbrief.szabbcontent = "Mails are kept for 7 days.";
        // Nothing attached counts as extracted (MailMainWindow ranks an unextracted mail first).
        mail.stbrief.uiisextracted = 1;
    }

    /// <summary>A mail to the role, kept in its state.</summary>
    private static CSMailContent NewMail(RoleState role, uint type)
    {
        CSMailContent mail = new CSMailContent();
        mail.uitoid = role.Uid;
        mail.stbrief.uimail_id = (uint)role.Mails.Count + 1;
        mail.stbrief.uitype = type;
        mail.stbrief.uisendtime = Now();
        role.Mails.Add(mail);
        return mail;
    }

    /// <summary>A battle report to the role that fought on that camp (0 attacked, 1 defended), its fight record packed in:
    /// kept, and told to the role's game link (421) if the role is logged in there.</summary>
    private static void AddBattleReport(RoleState role, int camp, BattleLogSnapshoot log, string enemy, int enemyHead)
    {
        CSMailContent mail = NewMail(role, MailReport);
        mail.stextra.acdata = Compress(log);
        CSMailBriefInfo brief = mail.stbrief;
        // MailCardCellView: battle type 1 reads "Attack", another "Defence".
        brief.ibattype = camp + 1;
        brief.szenemy = enemy;
        brief.ienmyHeadID = enemyHead;
        brief.iresult = log.stbattleData.cwinCampUid == camp ? 1 : 0;
        CSMsg msg = NewMsg(421, role.Uid);
        msg.stBody.stMailNewRsp.stbrief = brief;
        ClientSession link = role.GameLink;
        if (link == null || link.Role != role)
        {
            // Not logged in: the report is listed at the next login.
            return;
        }
        try
        {
            link.Send(msg);
        }
        catch (System.Exception)
        {
            // The link closed meanwhile.
        }
    }

    [MsgHandler(422)]
    private void OnMailList(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        if (role == null)
        {
            return;
        }
        CSMailListReq body = req.stBody.stMailListReq;
        CSMsg rsp = NewReply(req);
        List<CSMailBriefInfo> page = rsp.stBody.stMailListRsp.astbrief;
        int skipped = 0;
        // Newest first, from the count the client already holds.
        for (int i = role.Mails.Count - 1; i >= 0 && page.Count < MailPageSize; i--)
        {
            if (role.Mails[i].stbrief.uitype == body.uitype && skipped++ >= body.uistart)
            {
                page.Add(role.Mails[i].stbrief);
            }
        }
        Log("mail list of " + role.Uid + ": type " + body.uitype + " from " + body.uistart + ", " + page.Count + " mails");
        session.Send(rsp);
    }

    [MsgHandler(424)]
    private void OnMailExtract(ClientSession session, CSMsg req)
    {
        CSMailContent mail = FindMail(session, req.stBody.stMailExtractReq.uimail_id);
        if (mail == null)
        {
            return;
        }
        if (mail.stbrief.ihasattach == 0 || mail.stbrief.uiisextracted == 1)
        {
            Refuse(session, session.Role, TextNothingToExtract, "extract mail " + mail.stbrief.uimail_id + " of " + session.Role.Uid + ": nothing attached");
            return;
        }
        ExtractMail(session, mail);
        session.Send(NewReply(req));
    }

    [MsgHandler(426)]
    private void OnMailUnreadNum(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        if (role == null)
        {
            return;
        }
        CSMsg rsp = NewReply(req);
        CSMailUnreadNumRsp body = rsp.stBody.stMailUnreadNumRsp;
        foreach (CSMailContent mail in role.Mails)
        {
            // As MailSys counts down: a mail with attachments counts until extracted, others until read.
            CSMailBriefInfo brief = mail.stbrief;
            bool unread = brief.ihasattach > 0 ? brief.uiisextracted == 0 : brief.uiisreaded == 0;
            if (unread && brief.uitype == MailReport)
            {
                body.ireport_num++;
            }
            else if (unread)
            {
                body.isystem_num++;
            }
        }
        session.Send(rsp);
    }

    [MsgHandler(428)]
    private void OnMailDetail(ClientSession session, CSMsg req)
    {
        CSMailContent mail = FindMail(session, req.stBody.stMailDetailReq.uimail_id);
        if (mail == null)
        {
            return;
        }
        CSMailBriefInfo brief = mail.stbrief;
        brief.uiisreaded = 1;
        CSMsg rsp = NewReply(req);
        CSMailInfo info = rsp.stBody.stMailDetailRsp.stmail;
        info.uimail_id = brief.uimail_id;
        info.uifromid = mail.uifromid;
        info.uitoid = mail.uitoid;
        info.uitype = brief.uitype;
        info.sztitle = brief.sztitle;
        info.szcontent = mail.stextra.szcontent;
        info.uitextid = brief.uitextid;
        info.astparams = brief.astparams;
        info.iparamsRef = brief.astparams.Count;
        info.uiisreaded = 1;
        info.uisendtime = brief.uisendtime;
        // Extracted attachments are no longer listed.
        if (brief.uiisextracted == 0)
        {
            info.astrewarditems = mail.stextra.astrewarditems;
            info.irewarditemsRef = info.astrewarditems.Count;
        }
        info.acdata = mail.stextra.acdata;
        info.idataRef = info.acdata.Count;
        Log("mail " + brief.uimail_id + " of " + session.Role.Uid + " read");
        session.Send(rsp);
    }

    [MsgHandler(430)]
    private void OnMailTagAll(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        if (role == null)
        {
            return;
        }
        uint type = req.stBody.stMailTagAllReq.uitype;
        int count = 0;
        foreach (CSMailContent mail in role.Mails)
        {
            if (mail.stbrief.uitype != type)
            {
                continue;
            }
            // MailSys marks them all read and extracted: the attachments left are handed out.
            if (mail.stbrief.ihasattach > 0 && mail.stbrief.uiisextracted == 0)
            {
                ExtractMail(session, mail);
            }
            mail.stbrief.uiisreaded = 1;
            count++;
        }
        Log("mails of " + role.Uid + ", type " + type + ": " + count + " tagged read");
        session.Send(NewReply(req));
    }

    private CSMailContent FindMail(ClientSession session, uint mailID)
    {
        if (session.Role == null)
        {
            return null;
        }
        return session.Role.Mails.Find(m => m.stbrief.uimail_id == mailID);
    }

    private void ExtractMail(ClientSession session, CSMailContent mail)
    {
        RoleState role = session.Role;
        List<int> cfgIDs = new List<int>();
        foreach (GoodInfo good in mail.stextra.astrewarditems)
        {
            AddItem(role, good.iCfgID, good.iCount);
            cfgIDs.Add(good.iCfgID);
            Log("mail " + mail.stbrief.uimail_id + " of " + role.Uid + ": +" + good.iCount + " of " + good.iCfgID);
        }
        mail.stbrief.uiisextracted = 1;
        mail.stbrief.uiisreaded = 1;
        PushGoods(session, role, cfgIDs);
    }
}
