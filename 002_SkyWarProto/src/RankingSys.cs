/*
 * Sends ranking requests to the world map server and gives each reply to the caller's callback.
 * Each method builds a message with its own fixed code, fills the request fields and registers a
 * callback for the response.
 */
using System;
using SkyWarProto;

[RegisterSystemAttribute(typeof(RankingSys))]
public class RankingSys: TCoreSystem<RankingSys>
{

    public void TryGetRankingList(int page, int rank_type, Action<SkyWarProto.CSRankListRsp> callback)
    {
        SkyWarProto.CSMsg reqMsg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(851);

        reqMsg.stBody.stRankListReq.iPageIdx = page;
        reqMsg.stBody.stRankListReq.iRankType = rank_type;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(reqMsg, (CSMsgResult result, CSMsg recv_msg) => {
            // The result status is not checked; a non-null callback always gets the rank list part
            // of the reply.
            if (callback != null) callback(recv_msg.stBody.stRankListRsp);
        },TCoreSystem<RankingSys>.Instance , NetConnectionType.WorldMapServer);
    }

        public void TryGetRankingRoleInfo(int uid, Action<SkyWarProto.RankRoleInfo> callback)
    {
        SkyWarProto.CSMsg reqMsg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(853);

        // The id is cast to uint, so a negative value would be sent as a large unsigned number.
        reqMsg.stBody.stRankRoleInfoReq.uiUid = (uint)uid;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(reqMsg, (CSMsgResult result, CSMsg recv_msg) => {
            if (callback != null) callback(recv_msg.stBody.stRankRoleInfoRsp.stRoleInfo);
        },TCoreSystem<RankingSys>.Instance , NetConnectionType.WorldMapServer);
    }
}
