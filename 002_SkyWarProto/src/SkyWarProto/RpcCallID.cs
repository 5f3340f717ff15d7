namespace SkyWarProto
{
    /// <summary>
    /// Keys of the server's rpc notifications (CSRpcNotifyRsp.iKey).
    /// </summary>
    public enum RpcCallID
    {
        GenerateDemandCompleted = 1
    }
}
