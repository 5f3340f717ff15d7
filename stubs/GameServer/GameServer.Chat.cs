// Stand-in for the game server (not the server): the chat job, one world channel. A message
// (600 -> 601) is kept in the channel's history and broadcast (605) to every role on this port,
// the sender included; the history (602 -> 603) is the channel's latest messages, oldest first.
using System.Collections.Generic;
using SkyWarProto;

public partial class GameServer
{
    /// <summary>How many of the latest world messages the history keeps.</summary>
    private const int ChatHistorySize = 50;

    private readonly List<MessageInfo> m_chatHistory = new List<MessageInfo>();

    [MsgHandler(600)]
    private void OnChatPush(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        if (role == null)
        {
            return;
        }
        CSChatPushReq body = req.stBody.stChatPushReq;
        MessageInfo info = new MessageInfo();
        info.stSenderInfo.uiUid = role.Uid;
        info.stSenderInfo.uiIcon = body.uiIcon;
        info.stSenderInfo.szName = role.Name;
        info.stSenderInfo.iLevel = role.Level;
        info.uiSendTime = Now();
        info.szContent = body.szMsg;
        m_chatHistory.Add(info);
        if (m_chatHistory.Count > ChatHistorySize)
        {
            m_chatHistory.RemoveAt(0);
        }
        session.Send(NewReply(req));

        int sent = 0;
        lock (m_sessions)
        {
            foreach (ClientSession other in m_sessions)
            {
                if (other.Role != null)
                {
                    CSMsg push = NewMsg(605, other.Role.Uid);
                    push.stBody.stChatBroadcastPushRsp.stMsg = info;
                    other.Send(push);
                    sent++;
                }
            }
        }
        Log("chat from " + role.Uid + ": \"" + info.szContent + "\" to " + sent + " roles");
    }

    [MsgHandler(602)]
    private void OnChatHistory(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        CSChatGetHistoryRsp body = rsp.stBody.stChatGetHistoryRsp;
        body.astMsgs.AddRange(m_chatHistory);
        body.iMsgsRef = body.astMsgs.Count;
        session.Send(rsp);
    }
}
