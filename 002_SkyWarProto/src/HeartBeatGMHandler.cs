/*
 * Handles "sendheartbeat": sends a heartbeat message over the connection chosen by the first
 * argument and logs whether the reply carried a heartbeat body.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;


public class HeartBeatGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "sendheartbeat";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        // Needs at least one argument; without one it returns null. A non-number throws from
        // int.Parse.
        if (parameters != null && parameters.Length > 0)
        {
            string p = parameters[0];
            int type = int.Parse(p);
            // Only 0 and 1 pass; the +2 below turns them into NetConnectionType values 2 and 3.
            if (type < 0 || type > 1)
            {
                return null;
            }

            NetConnectionType connType = (NetConnectionType)(type + 2);
            CSMsg msg =  TCoreSystem<NetworkSys>.Instance.BuildCSMsg(6);
            TCoreSystem<NetworkSys>
                .Instance
                .SendCSMsgWithCallback(
                    msg, 
                    (result , rspMsg) => {
                        // Logged at error level, so it still appears when LogGMHandler's reset
                        // filters the logger to errors.
                        CSHeartBeatRsp rsp = rspMsg.stBody.stHeartBeatRsp;
                        if(rsp != null)
                        {
                            UnityEngine.Debug.LogError("receive heart beat rsp from " + connType);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("heart beat rsp is null");
                        }
                    }, this, connType);
            // Returns at once; the reply is handled later by the callback.
            return new GMCmdResult("send heartbeat request");
        }
        return null;
    }
}
