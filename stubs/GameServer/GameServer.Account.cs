// Stand-in for the game server (not the server): the account job. Rename (751 -> 752): the first
// is free, each later one costs ResConstant 11103 + 11104 * renames so far of item 11102, up to
// 11105 renames (HandleConfirmWithGoodsWindow); a name another role has, or too few diamonds, is
// refused with the text id the client shows (istatus); the new name is pushed as a role update
// (172). The bind notice (753, no body) and the head id (467, world map) are only logged: no
// answer depends on them.
using System.Collections.Generic;
using SkyWarProto;

public partial class GameServer
{
    private const int TextNameTaken = 203208;
    private const int TextNotEnoughDiamonds = 203209;
    private const int TextNoMoreRenames = 203202;

    [MsgHandler(751)]
    private void OnChangeName(ClientSession session, CSMsg req)
    {
        string name = req.stBody.stRoleOtherChangeNameReq.szName;
        RoleState role = session.Role;
        CSMsg rsp = NewReply(req);
        int costItem = ConstantData.GetValue(11102);
        int cost = role.ChangeNameTimes == 0 ? 0 : ConstantData.GetValue(11103) + ConstantData.GetValue(11104) * (int)role.ChangeNameTimes;
        int status = 0;
        foreach (RoleState other in Roles.All)
        {
            if (other != role && other.Name == name)
            {
                status = TextNameTaken;
            }
        }
        if (status == 0 && role.ChangeNameTimes >= ConstantData.GetValue(11105))
        {
            status = TextNoMoreRenames;
        }
        if (status == 0 && ItemCount(role, costItem) < cost)
        {
            status = TextNotEnoughDiamonds;
        }
        rsp.stBody.stRoleOtherChangeNameRsp.istatus = status;
        if (status != 0)
        {
            Log("rename " + role.Uid + " to '" + name + "' refused: " + status);
            session.Send(rsp);
            return;
        }

        role.Name = name;
        role.ChangeNameTimes++;
        if (cost > 0)
        {
            AddItem(role, costItem, -cost);
            PushGoods(session, role, new List<int> { costItem });
        }
        CSMsg push = NewMsg(CSMsgID.CSMsgID_UpdateObjRoleNotif, role.Uid);
        ProRole pro = new ProRole { iUidRole = (int)role.Uid };
        pro.stProList.astProString.Add(new ProString { iIDPro = GameEnums.PublicStringProperty.EPRO_PUBLICSTRING_NAME, szValStr = name });
        pro.stProList.iProStringRef = 1;
        push.stBody.stUpdateObjRoleRsp.astRoles.Add(pro);
        push.stBody.stUpdateObjRoleRsp.iRolesRef = 1;
        session.Send(push);
        Log("renamed " + role.Uid + " to '" + name + "' for " + cost + " of " + costItem + ", renames " + role.ChangeNameTimes);
        session.Send(rsp);
    }

    [MsgHandler(753)]
    private void OnAccountBound(ClientSession session, CSMsg req)
    {
        Log("account of " + session.Role.Uid + " bound");
    }

    [MsgHandler(CSMsgID.CSMsgID_ChangeHeadID_NW_C2S)]
    private void OnChangeHead(ClientSession session, CSMsg req)
    {
        Log("head of " + session.Role.Uid + " is now " + req.stBody.stBMChangeHeadIdNC2S.iHeadID);
    }
}
