// Stand-in for the game server (not the server): the ranking job, on the world-map port as
// RankingSys sends it. The rank list (851 -> 852) ranks every role the server knows, a page of ten
// at a time, by prosperity (rank type 0: ResBuildingUpgradeList's prosperity of each building at
// its level) or else by power (each hero's ResHeroList score times its level), with the asking
// role's own rank; a role's info (853 -> 854) is what the view-other window shows.
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const int RankPageSize = 10;

    private static int Prosperity(RoleState role)
    {
        int sum = 0;
        foreach (MapBuilding building in role.Buildings)
        {
            ResBuildingUpgrade row = UpgradeConfig(building);
            sum += row == null ? 0 : row.prosperity;
        }
        return sum;
    }

    private static int Power(RoleState role)
    {
        int sum = 0;
        foreach (HeroInfo hero in role.Heroes)
        {
            ResHero cfg = TableLoader.Instance.GetEntry<ResHeroList>(hero.iCfgID) as ResHero;
            sum += cfg == null ? 0 : cfg.Score * hero.iLevel;
        }
        return sum;
    }

    [MsgHandler(851)]
    private void OnRankList(ClientSession session, CSMsg req)
    {
        CSRankListReq body = req.stBody.stRankListReq;
        int type = body.iRankType;
        List<RoleState> roles = new List<RoleState>(Roles.All);
        List<int> values = roles.ConvertAll(r => type == 0 ? Prosperity(r) : Power(r));
        List<int> order = new List<int>();
        for (int i = 0; i < roles.Count; i++)
        {
            order.Add(i);
        }
        // Highest first; equal values by uid, so the order stays the same between pages.
        order.Sort((a, b) => values[a] != values[b] ? values[b].CompareTo(values[a]) : roles[a].Uid.CompareTo(roles[b].Uid));

        CSMsg rsp = NewReply(req);
        CSRankListRsp list = rsp.stBody.stRankListRsp;
        for (int rank = 0; rank < order.Count; rank++)
        {
            RoleState role = roles[order[rank]];
            RankUnit unit = new RankUnit { uiUid = role.Uid, iRankIdx = rank + 1, szName = role.Name, iLevel = role.Level, iValue = values[order[rank]] };
            if (rank >= body.iPageIdx * RankPageSize && rank < (body.iPageIdx + 1) * RankPageSize)
            {
                list.astRankList.Add(unit);
            }
            if (role.Uid == req.stHead.uiUid)
            {
                list.stRoleRank = unit;
            }
        }
        list.iRankListRef = list.astRankList.Count;
        Log("rank list type " + type + " page " + body.iPageIdx + " for " + req.stHead.uiUid + ": " + list.astRankList.Count + " of " + order.Count + " roles, own rank " + list.stRoleRank.iRankIdx);
        session.Send(rsp);
    }

    [MsgHandler(853)]
    private void OnRankRoleInfo(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        CSRankRoleInfoRsp body = rsp.stBody.stRankRoleInfoRsp;
        RoleState role = Roles.Find(req.stBody.stRankRoleInfoReq.uiUid);
        if (role == null)
        {
            body.istatus = 1;
            Log("rank role info " + req.stBody.stRankRoleInfoReq.uiUid + ": no such role");
            session.Send(rsp);
            return;
        }
        RankRoleInfo info = body.stRoleInfo;
        info.uiUid = role.Uid;
        info.szName = role.Name;
        info.iLevel = role.Level;
        info.iPower = Power(role);
        info.iBuild = Prosperity(role);
        // The head is the role's hero of the highest score (as the client shows its strongest hero).
        int best = -1;
        foreach (HeroInfo hero in role.Heroes)
        {
            ResHero cfg = TableLoader.Instance.GetEntry<ResHeroList>(hero.iCfgID) as ResHero;
            if (cfg != null && cfg.Score * hero.iLevel > best)
            {
                best = cfg.Score * hero.iLevel;
                info.uiIcon = (uint)hero.iCfgID;
            }
        }
        Log("rank role info " + role.Uid + ": power " + info.iPower + ", prosperity " + info.iBuild);
        session.Send(rsp);
    }
}
