// Stand-in for the game server (not the server): the GM commands the client's console sends
// (391 -> 392, "name uid args... ": the user types "name args...", the console puts the role's uid
// in): setmoney itemID count (sets a currency or bag item, push 170), addroleexp exp (the role's
// exp, levelling up by ResLevelList, push of the role's level and exp), addheros fromID toID (the
// ResHeroList heroes in that range the role lacks, hero push). The reply's text tells what was
// done, or why not; a command with other arguments is answered with its usage, as the user types it.
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    [MsgHandler(391)]
    private void OnGMCommand(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        rsp.stBody.stGMRsp.szCmd = RunGMCommand(session, req.stBody.stGMReq.szCmd.Trim().Split(' '));
        Log("gm " + req.stBody.stGMReq.szCmd.Trim() + ": " + rsp.stBody.stGMRsp.szCmd);
        session.Send(rsp);
    }

    /// <summary>Each command's arguments as the user types them, after its name.</summary>
    private static readonly Dictionary<string, string> s_gmUsages = new Dictionary<string, string>
    {
        { "setmoney", "itemID count" }, { "addroleexp", "exp" }, { "addheros", "fromID toID" },
    };

    private string RunGMCommand(ClientSession session, string[] args)
    {
        uint uid;
        int a = 0, b = 0;
        string usage;
        bool known = s_gmUsages.TryGetValue(args[0], out usage);
        if (known && (args.Length != 2 + usage.Split(' ').Length || !int.TryParse(args[2], out a) || (args.Length > 3 && !int.TryParse(args[3], out b))))
        {
            return "usage: " + args[0] + " " + usage;
        }
        // The console puts the uid in; an unknown one is no role.
        uint.TryParse(args.Length > 1 ? args[1] : "", out uid);
        RoleState role = Roles.Find(uid);
        if (role == null || session.Role != role)
        {
            return "no role " + uid + " on this link";
        }
        switch (args[0])
        {
            case "setmoney":
                AddItem(role, a, b - ItemCount(role, a));
                PushGoods(session, role, new List<int> { a });
                return "item " + a + " set to " + ItemCount(role, a);
            case "addroleexp":
                GiveRoleExp(session, role, a);
                return "level " + role.Level + ", exp " + role.Exp;
            case "addheros":
                List<string> added = new List<string>();
                for (int id = a; id <= b; id++)
                {
                    ResHero cfg = TableLoader.Instance.GetEntry<ResHeroList>(id) as ResHero;
                    if (cfg != null && role.Heroes.Find(h => h.iCfgID == id) == null)
                    {
                        AddHero(session, role, cfg);
                        added.Add(id.ToString());
                    }
                }
                return added.Count + " heroes added: " + string.Join(",", added);
            default:
                return "unknown command: " + args[0];
        }
    }

    /// <summary>
    /// The role's level and exp as they stand (RoleSys.OnUpdateRoleInfoNotif): under the ids RoleSys
    /// reads them by (GameEnums), then under the ids its reactions switch on (ENUMPROPERTY); the level
    /// there only when it rose, as that one opens the level-up window.
    /// </summary>
    private void PushRoleLevel(ClientSession session, RoleState role, bool levelUp)
    {
        CSMsg msg = NewMsg(CSMsgID.CSMsgID_UpdateObjRoleNotif, role.Uid);
        ProRole pro = new ProRole { iUidRole = (int)role.Uid };
        AddPro(pro.stProList, GameEnums.PublicIntProperty.EPRO_PUBLICINT_LEVEL, role.Level);
        AddPro(pro.stProList, GameEnums.PublicIntProperty.EPRO_PUBLICINT_EXP, role.Exp);
        if (levelUp)
        {
            AddPro(pro.stProList, (int)ENUMPROPERTY.EPRO_ROLE_LEVEL, role.Level);
        }
        AddPro(pro.stProList, (int)ENUMPROPERTY.EPRO_ROLE_EXP, role.Exp);
        msg.stBody.stUpdateObjRoleRsp.astRoles.Add(pro);
        msg.stBody.stUpdateObjRoleRsp.iRolesRef = 1;
        session.Send(msg);
    }
}
