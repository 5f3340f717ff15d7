/*
 * Owns one NetConnection per NetConnectionType and fronts them for the rest of the game.
 * Initialize creates the game-server and world-map connections, and Update must be called each
 * frame so each connection runs its own Update. Sending and handler registration look up the
 * connection by type, default to the game server, and do nothing when the type has no entry. Each
 * connection is built with this instance as its event handler, so its events come back through the
 * On... methods and are rebroadcast as FastEvents that carry only the connection's type.
 */
using System.Collections.Generic;
using SkyWarProto;

[RegisterSystem(typeof(NetworkSys))]
public class NetworkSys : TCoreSystem<NetworkSys>, IInitializeable, IUpdateable, INetConnectionEvent
{
    /// <summary>
    /// These are public broadcast points for listeners. Each is created in the constructor, and the
    /// On... callbacks below invoke them with the connection's type.
    /// </summary>
    public FastEvent<System.Action<NetConnectionType, NetResult>> m_OnConnectedEvent;
    public FastEvent<System.Action<NetConnectionType, NetResult>> m_OnReconnect;
    public FastEvent<System.Action<NetConnectionType, NetResult>> m_OnDisConnect;
    public FastEvent<System.Action<NetConnectionType, NetResult>> m_OnConnectError;
    public FastEvent<System.Action<NetConnectionType>> m_OnConnectTimeOut;
    public FastEvent<System.Action<NetConnectionType>> m_OnConnectPause;
    public FastEvent<System.Action<NetConnectionType>> m_OnConnectResume;
    public FastEvent<System.Action<NetConnectionType>> m_OnTryReconnectSrv;
    public FastEvent<System.Action<NetConnectionType>> m_OnPrepareReconnectEvent;
    public FastEvent<System.Action<NetConnectionType>> m_OnReConnectedSucessEvent;
    public FastEvent<System.Action<NetConnectionType>> m_OnReConnectedLoginSucessEvent;

    /// <summary>
    /// The key is (int)NetConnectionType, so there is at most one connection per type.
    /// </summary>
    private Dictionary<int, NetConnection> m_NetConnections = new Dictionary<int, NetConnection>();
    public NetworkSys()
    {
        m_OnConnectedEvent = new FastEvent<System.Action<NetConnectionType, NetResult>>();
        m_OnReconnect = new FastEvent<System.Action<NetConnectionType, NetResult>>();
        m_OnDisConnect = new FastEvent<System.Action<NetConnectionType, NetResult>>();
        m_OnConnectError = new FastEvent<System.Action<NetConnectionType, NetResult>>();
        m_OnConnectTimeOut = new FastEvent<System.Action<NetConnectionType>>();
        m_OnConnectPause = new FastEvent<System.Action<NetConnectionType>>();
        m_OnConnectResume = new FastEvent<System.Action<NetConnectionType>>();
        m_OnTryReconnectSrv = new FastEvent<System.Action<NetConnectionType>>();
        m_OnPrepareReconnectEvent = new FastEvent<System.Action<NetConnectionType>>();
        m_OnReConnectedSucessEvent = new FastEvent<System.Action<NetConnectionType>>();
        m_OnReConnectedLoginSucessEvent = new FastEvent<System.Action<NetConnectionType>>();
    }
    /// <summary>
    /// AddNetConnector uses Dictionary.Add. Calling this again while the two entries are still
    /// present therefore throws ArgumentException for a duplicate key.
    /// </summary>
    public void Initialize()
    {
        AddNetConnector(NetConnectionType.GameServer, this);
        AddNetConnector(NetConnectionType.WorldMapServer, this);
    }

    /// <summary>
    /// Disconnects and then uninitializes each connection, in that order. The dictionary entries
    /// themselves are kept.
    /// </summary>
    public void UnInitialize()
    {
        var iter = m_NetConnections.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.Disconnect();
            iter.Current.Value.UnInitialize();
        }
    }

    /// <summary>
    /// Runs the same per-connection teardown as UnInitialize.
    /// </summary>
    public override void Reset()
    {
        var iter = m_NetConnections.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.Disconnect();
            iter.Current.Value.UnInitialize();
        }
    }

    public void Update()
    {
        var iter = m_NetConnections.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.Update();

        }
    }

    /// <summary>
    /// TryGetValue leaves connection null when the type has no entry, so callers get null rather
    /// than an exception.
    /// </summary>
    public NetConnection GetNetConnection(NetConnectionType type)
    {
        NetConnection connection = null;
        m_NetConnections.TryGetValue((int)type, out connection);
        return connection;
    }

    /// <summary>
    /// Creates and registers a connection on demand when the type has none yet, then asks it to
    /// open url and port. Returns whatever Create reports, or false if no connection could be
    /// obtained.
    /// </summary>
    public bool CreateNetConnection(NetConnectionType type, string url, int port)
    {
        var connection = GetNetConnection(type);
        if (connection == null)
        {
            connection = AddNetConnector(type, this);
        }

        bool result = false;
        if (null != connection)
        {
            result = connection.Create(url, port);
        }

        return result;
    }

    /// <summary>
    /// Initialize runs before the connection is stored, so no connection sits in the dictionary
    /// uninitialized. If the type is already present, Add throws.
    /// </summary>
    private NetConnection AddNetConnector(NetConnectionType type, INetConnectionEvent eventHandler)
    {
        NetConnection netConnector = new NetConnection(type, eventHandler);
        netConnector.Initialize();
        m_NetConnections.Add((int)type, netConnector);
        return netConnector;
    }

    /// <summary>
    /// Handlers are registered per connection, so a callback added for WorldMapServer never sees
    /// GameServer messages. Nothing happens if the connection does not exist.
    /// </summary>
    public void RegisterMsgHandler(uint uiRecvMsgID, MsgProcessCallback callback, NetConnectionType connectorType = NetConnectionType.GameServer)
    {
        NetConnection connection = GetNetConnection(connectorType);
        if (connection != null)
        {
            connection.RegisterMsgHandler(uiRecvMsgID, callback);
        }
    }

    public void UnRegisterMsgHandler(uint uiRecvMsgID, MsgProcessCallback callback, NetConnectionType connectorType = NetConnectionType.GameServer)
    {
        NetConnection connection = GetNetConnection(connectorType);
        if (connection != null)
        {
            connection.UnRegisterMsgHandler(uiRecvMsgID, callback);
        }
    }

    public void SendCSMsg(CSMsg msg, NetConnectionType connectorType = NetConnectionType.GameServer)
    {
        NetConnection connection = GetNetConnection(connectorType);
        if (connection != null)
        {
            // Sends without a callback, a sender or the fourth argument.
            connection.SendCSMsg(msg, null, null, null);
        }
    }

    /// <summary>
    /// The sender travels with the callback and is the same key that RemoveSeqMsg later passes to
    /// the connection.
    /// </summary>
    public void SendCSMsgWithCallback(CSMsg msg, MsgProcessCallback callback, object sender, NetConnectionType connectorType = NetConnectionType.GameServer)
    {
        NetConnection connection = GetNetConnection(connectorType);
        if (connection != null)
        {
            connection.SendCSMsg(msg, callback, sender, null);
        }
    }

    public void RemoveSeqMsg(object sender, NetConnectionType connectorType = NetConnectionType.GameServer)
    {
        NetConnection connection = GetNetConnection(connectorType);
        if (connection != null)
        {
            connection.RemoveSeqMsg(sender);
        }
    }

    /// <summary>
    /// Always targets the game server; data and len are handed over as given.
    /// </summary>
    public void SendLuaCSMsg(byte[] data, int len)
    {
        NetConnection connection = GetNetConnection(NetConnectionType.GameServer);
        if (connection != null)
        {
            connection.SendLuaCSMsg(data, len);
        }
    }

    //net event handler
    public void OnConnected(NetConnection connector, NetResult result)
    {
        if(m_OnConnectedEvent != null)
        {
            m_OnConnectedEvent.Invoke(connector.connectorType, result);
        }
    }

    public void OnReconnected(NetConnection connector, NetResult result)
    {
        if(m_OnReconnect != null)
        {
            m_OnReconnect.Invoke(connector.connectorType, result);
        }
    }

    public void OnDisconnected(NetConnection connector, NetResult result)
    {
        if(m_OnDisConnect != null)
        {
            m_OnDisConnect.Invoke(connector.connectorType, result);
        }
    }

    /// <summary>
    /// errorStr is not forwarded, so listeners receive only the type and the result.
    /// </summary>
    public void OnConnectError(NetConnection connector, NetResult result, string errorStr)
    {
        if(m_OnConnectError != null)
        {
            m_OnConnectError.Invoke(connector.connectorType, result);
        }
    }
    
    //timeout
    public void OnConnectTimeOut(NetConnection connector)
    {
        if(m_OnConnectTimeOut != null)
        {
            m_OnConnectTimeOut.Invoke(connector.connectorType);
        }
    }
    //try to reconnect server        
    public void OnTryReconnectSrv(NetConnection connector)
    {
        if(m_OnTryReconnectSrv != null)
        {
            m_OnTryReconnectSrv.Invoke(connector.connectorType);
        }
    }

    /// <summary>
    /// The parameter is the NetConnection itself; only its connectorType is broadcast.
    /// </summary>
    public void OnPrepareReconnect(NetConnection type)
    {
        if(m_OnPrepareReconnectEvent != null)
        {
            m_OnPrepareReconnectEvent.Invoke(type.connectorType);
        }
    }

    public void OnReconnectSuccess(NetConnection type)
    {
        if(m_OnReConnectedSucessEvent != null)
        {
            m_OnReConnectedSucessEvent.Invoke(type.connectorType);
        }
    }

    //重连且重新登录成功
    public void OnReconectLoginSuccess(NetConnectionType type)
    {
        if(m_OnReConnectedLoginSucessEvent != null)
        {
            m_OnReConnectedLoginSucessEvent.Invoke(type);
        }
    }

    /// <summary>
    /// Builds a message with only its header filled: length and flag start at 0, and the uid comes
    /// from GameDataMgr. The header id is cast to ushort while the body is built from the full
    /// value, so ids above 65535 diverge. For example, 65537 gives header id 1 but body id 65537.
    /// </summary>
    public CSMsg BuildCSMsg(uint uiSendMsgID)
    {
        CSMsg stSendCSMsg = new CSMsg();
        stSendCSMsg.stHead.unMsgID = (ushort)uiSendMsgID;
        stSendCSMsg.stHead.uiLen = 0;
        stSendCSMsg.stHead.bFlag = 0;
        stSendCSMsg.stHead.uiUid = GameDataMgr.Instance.UID;
        stSendCSMsg.stBody.construct((int)uiSendMsgID);
        return stSendCSMsg;
    }

}
