// Stand-in for the game server (not the server): the troop jobs. Troop edit (301 -> 302) takes the
// new hero slots of the troops sent and answers nResult as CSTroopsEditRsp tells: 0 done, 1 more
// heroes than ResConstant 10204 allows, -1 a troop that is out (patrol or challenge), -2 a hero
// that is not the role's or stands in two troops; nothing changes unless all are valid. Troop rename
// (303 -> 304, no body) is refused with the error push (8) for an unknown troop or a name that is
// empty, longer than the rename window allows or another troop's.
using System.Collections.Generic;
using SkyWarProto;

public partial class GameServer
{
    /// <summary>ResConstant: the most heroes a troop takes (HandleTroopCompileWindow.m_troopMaxHeroNumber).</summary>
    private const int TroopMaxHeroConstant = 10204;
    /// <summary>HandleEditTroopNameWindow.MAX_NAME_SIZE.</summary>
    private const int TroopNameMax = 12;

    [MsgHandler(301)]
    private void OnTroopsEdit(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        List<TroopsPositionInfo> edits = req.stBody.stTroopsEditReq.stTroopsPositionMgr.astTroopsPositionList;
        Dictionary<int, List<int>> slots = new Dictionary<int, List<int>>();
        foreach (TroopsInfo troop in role.Troops)
        {
            slots[troop.iUidTroops] = troop.aiUidHero;
        }
        short result = 0;
        foreach (TroopsPositionInfo edit in edits)
        {
            TroopsInfo troop = role.Troops.Find(t => t.iUidTroops == edit.iUidTroops);
            int count = edit.aiUidHero.FindAll(uid => uid != 0).Count;
            if (troop == null || edit.aiUidHero.Exists(uid => uid != 0 && role.Heroes.Find(h => h.iUidHero == uid) == null))
            {
                result = -2;
            }
            else if (troop.ieState != (int)TroopState.Free)
            {
                result = -1;
            }
            else if (count > ConstantData.GetValue(TroopMaxHeroConstant))
            {
                result = 1;
            }
            else
            {
                slots[troop.iUidTroops] = edit.aiUidHero;
            }
        }
        HashSet<int> placed = new HashSet<int>();
        foreach (List<int> heroes in slots.Values)
        {
            foreach (int uid in heroes)
            {
                if (uid != 0 && !placed.Add(uid) && result == 0)
                {
                    result = -2;
                }
            }
        }

        CSMsg rsp = NewReply(req);
        CSTroopsEditRsp body = rsp.stBody.stTroopsEditRsp;
        body.nResult = result;
        if (result == 0)
        {
            foreach (TroopsPositionInfo edit in edits)
            {
                TroopsInfo troop = role.Troops.Find(t => t.iUidTroops == edit.iUidTroops);
                troop.aiUidHero = new List<int>(edit.aiUidHero);
                troop.iUidHeroRef = troop.aiUidHero.Count;
                body.stTroopsPositionMgr.astTroopsPositionList.Add(edit);
                Log("troop " + troop.iUidTroops + " heroes: " + string.Join(",", troop.aiUidHero));
            }
            body.stTroopsPositionMgr.iTroopsPositionListRef = edits.Count;
        }
        else
        {
            Log("troop edit refused: result " + result);
        }
        session.Send(rsp);
    }

    [MsgHandler(303)]
    private void OnTroopsRename(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSTroopsRenameReq body = req.stBody.stTroopsRenameReq;
        string name = body.szName.Trim();
        TroopsInfo troop = role.Troops.Find(t => t.iUidTroops == body.iUidTroops);
        if (troop == null || name.Length == 0)
        {
            Refuse(session, role, 203206, "rename of troop " + body.iUidTroops + " to '" + name + "'");
            return;
        }
        if (name.Length > TroopNameMax)
        {
            Refuse(session, role, 201025, "rename of troop " + troop.iUidTroops + " to '" + name + "' (too long)");
            return;
        }
        if (role.Troops.Exists(t => t != troop && t.szName == name))
        {
            Refuse(session, role, 201026, "rename of troop " + troop.iUidTroops + " to '" + name + "' (taken)");
            return;
        }
        troop.szName = name;
        Log("troop " + troop.iUidTroops + " renamed " + name);
        session.Send(NewReply(req));
    }
}
