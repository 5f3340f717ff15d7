/*
 * Stores chat messages in one list per channel, for the first three ChatChannel values. Only the
 * World list is filled: pushes on message 605 add copies of incoming messages, and the history
 * request 602 adds a batch and then sorts by send time. Initialize must run first, because it
 * registers the handler and creates the channel lists that every other method indexes. SendChatMsg
 * sends message 600 with the text and an icon taken from the lead hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SkyWarProto;

/// <summary>
/// 聊天系统
/// </summary>
[RegisterSystem(typeof(ChatSys))]
public class ChatSys : TCoreSystem<ChatSys>, IInitializeable
{
    /// <summary>
    /// Keys exist only for channels added by InitDic. Looking up any other channel throws.
    /// </summary>
    private Dictionary<ChatChannel, List<MessageInfo>> m_msg_dic = new Dictionary<ChatChannel, List<MessageInfo>>();//聊天信息记录
    public void Initialize()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(605u, OnRecvNewMsg, NetConnectionType.GameServer);
        InitDic();
    }
    public void UnInitialize()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(605u, OnRecvNewMsg, NetConnectionType.GameServer);
    }

    public override void Reset()
    {
        // Empties each list but keeps its key, so later lookups still succeed.
        for (ChatChannel i = ChatChannel.World; (int)i < 3; i++)
        {
            m_msg_dic[i].Clear();
        }
    }

    private void InitDic()
    {
        for (ChatChannel i = ChatChannel.World; (int)i < 3; i++)
        {
            m_msg_dic.Add(i, new List<MessageInfo>());
        }
    }

    public List<MessageInfo> GetMsgList(ChatChannel channel = ChatChannel.World)
    {
        return m_msg_dic[channel];
    }

    public MessageInfo GetLastMsg()
    {
        // Returns the World entry added last, or null when the list is empty.
        if (m_msg_dic[ChatChannel.World].Count > 0)
        {
            return m_msg_dic[ChatChannel.World][m_msg_dic[ChatChannel.World].Count - 1];
        }
        return null;
    }

    /*********************	协议处理		******************/
    private void OnRecvNewMsg(CSMsgResult result, CSMsg recv_msg)
    {
        if (result == CSMsgResult.kSucceed && recv_msg != null && recv_msg.stBody != null &&
            recv_msg.stBody.stChatBroadcastPushRsp != null && recv_msg.stBody.stChatBroadcastPushRsp.stMsg != null)
        {
            {
                // Appended without sorting, so a push always ends up at the end of the list.
                m_msg_dic[ChatChannel.World].Add(recv_msg.stBody.stChatBroadcastPushRsp.stMsg.Clone() as MessageInfo);
            }           

            var ev = GameEvents.Get<SyncNewMsgEvent>();
            TCoreSystem<EventSys>.Instance.Publish(ev);
        }
    }
    public void SendGetChatHistory(int msg_id = 0, Action callback = null)
    {
        // The cached path applies only when a callback is given. With a null callback, the request
        // is sent even if messages are already stored.
        if (m_msg_dic[ChatChannel.World].Count > 0 && callback != null)
        {
            callback();
            return;
        }

        CSMsg request = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(602);
        // The msg_id value is sent unchanged and defaults to 0.
        request.stBody.stChatGetHistoryReq.iMsgId = msg_id;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(request, delegate(CSMsgResult result, CSMsg recv_msg)
        {
            if (result == CSMsgResult.kSucceed)
            {
                if (recv_msg != null && recv_msg.stBody != null && recv_msg.stBody.stChatGetHistoryRsp != null&&
                    recv_msg.stBody.stChatGetHistoryRsp.astMsgs != null)
                {
                    {
                        // After the batch is added, the whole World list is sorted by ascending
                        // uiSendTime. The comparer never returns 0, so messages with equal times
                        // have no fixed order.
                        int len = recv_msg.stBody.stChatGetHistoryRsp.astMsgs.Count;
                        for (int i = 0; i < len; ++i)
                        {
                            m_msg_dic[ChatChannel.World].Add(recv_msg.stBody.stChatGetHistoryRsp.astMsgs[i].Clone() as MessageInfo);
                        }
                    }
                }

                //让最新消息在下面
                m_msg_dic[ChatChannel.World].Sort(delegate (MessageInfo a, MessageInfo b) { return a.uiSendTime >= b.uiSendTime ? 1 : -1; });

                // The callback runs only on a successful result, whether or not the reply carried
                // messages.
                if (callback != null)
                    callback();
            }
        }, this, NetConnectionType.GameServer);
    }
    public void SendChatMsg(string sentence)
    {
        // An empty sentence sends nothing.
        if (sentence.Length <= 0)
            return;

        // The icon is the leader hero's m_id from troop 0. Without a leader, it falls back to
        // ConstantData.GetValue(11101).
        Troop troop = TCoreSystem<TroopSys>.Instance.GetTroop(0);
		Hero leader = troop.GetLeader();
		int icon;

		if(leader != null){
				icon = leader.m_id;
		}
		else{
				icon = ConstantData.GetValue(11101);
		}		

        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(600);
        msg.stBody.stChatPushReq.szMsg = sentence;
		msg.stBody.stChatPushReq.uiIcon = (uint)icon;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, CSMsg recv_msg)
        {
            if (result == CSMsgResult.kSucceed)
            {

            }
        }, this, NetConnectionType.GameServer);

    }

}
