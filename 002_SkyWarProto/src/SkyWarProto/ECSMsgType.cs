namespace SkyWarProto
{
    /// <summary>
    /// Ids of the connection-level messages. A reply's id is its request's id + 1.
    /// </summary>
    public enum ECSMsgType
    {
        CS_MSG_LOGIN = 1,       // CSLoginReq, reply 2 CSLoginRsp
        CS_MSG_HEART_BEAT = 6   // no body, reply 7 CSHeartBeatRsp
    }
}
