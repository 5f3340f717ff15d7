/// <summary>
/// Receives what happens to a NetConnection. Every call is made on the main thread, from
/// NetConnection.Update.
/// </summary>
public interface INetConnectionEvent
{
    void OnConnected(NetConnection connector, NetResult result);

    void OnReconnected(NetConnection connector, NetResult result);

    void OnDisconnected(NetConnection connector, NetResult result);

    void OnConnectError(NetConnection connector, NetResult result, string errorStr);

    void OnConnectTimeOut(NetConnection connector);

    void OnTryReconnectSrv(NetConnection connector);

    void OnPrepareReconnect(NetConnection connector);

    void OnReconnectSuccess(NetConnection connector);
}
