// Stand-in for the game server (not the server): the announcement job. The login data carries the
// server's current announcement (push 21, CSLoginAnnouncementRsp) when one is set; with none set,
// nothing is pushed. Setting: SKYWAR_NOTICE="title|body" (no setting, no announcement).
using System;
using SkyWarProto;

public partial class GameServer
{
    /// <summary>The announcement pushed at login, or null for none.</summary>
    public Announcement Notice = ReadNotice(Environment.GetEnvironmentVariable("SKYWAR_NOTICE"));

    private static Announcement ReadNotice(string setting)
    {
        if (string.IsNullOrEmpty(setting))
        {
            return null;
        }
        string[] parts = setting.Split(new[] { '|' }, 2);
        return new Announcement { sztitle = parts[0], szbody = parts.Length > 1 ? parts[1] : "" };
    }

    private void PushAnnouncement(ClientSession session, RoleState role)
    {
        if (Notice == null)
        {
            return;
        }
        CSMsg msg = NewMsg((int)CSMSGID.CS_MSGID_LOGIN_ANNOUNCEMENT_RSP, role.Uid);
        msg.stBody.stLoginAnnouncementRsp.stAnnouncement = Notice;
        session.Send(msg);
        Log("announcement to " + role.Uid + ": " + Notice.sztitle);
    }
}
