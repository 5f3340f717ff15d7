/*
 * Decides whether one network connection is still alive and tells subscribers when it is not.
 * After StartMonitor registers for disconnect events and arms the timer, the owner calls Update
 * each frame, which sends a heartbeat every interval. Device unreachability, a disconnect for this
 * connection type, or a heartbeat left unanswered past the timeout each notify subscribers and
 * stop the monitor.
 */
using UnityEngine;

public class ConnectionMonitor
{
    public delegate void OnLoseConnection(ConnectionMonitor m);

    private NetConnectionType m_connType;
    private bool m_isEnabled;
    private float m_lastTimeSendHeartBeat;
    private bool m_isPreviousHeartBeatReceived;
    /// <summary>
    /// Only a starting value: StartMonitor overwrites it with 15 seconds before Update can ever
    /// read it.
    /// </summary>
    private float m_heartBeatInterval = 900;//15分钟
    private float m_heartBeatTimeout = 10;//10秒一个消息都没有，就认为网络断了

    private OnLoseConnection m_onLoseConnection;

    public event OnLoseConnection onLoseConnectionHandler
    {
        add { m_onLoseConnection += value; }
        remove { m_onLoseConnection -= value; }
    }

    public ConnectionMonitor(NetConnectionType connType)
    {
        m_connType = connType;
    }

    public bool Enabled
    {
        get { return m_isEnabled; }
    }

    public NetConnectionType ConnectionType
    {
        get { return m_connType; }
    }

    public void StartMonitor()
    {
        m_isEnabled = true;

        if (Constants.RELEASE)
        {
            m_heartBeatInterval = 15;
        }
        else
        {
            m_heartBeatInterval = 15;
        }

        NetworkSys.Instance.m_OnDisConnect.RegisterHandler(OnNetDisconnectted);

        m_lastTimeSendHeartBeat = Time.realtimeSinceStartup;
        m_isPreviousHeartBeatReceived = true;
    }

    public void StopMonitor()
    {
        NetworkSys.Instance.m_OnDisConnect.UnregisterHandler(OnNetDisconnectted);
        m_isEnabled = false;
    }

    private void OnNetDisconnectted(NetConnectionType type, NetResult result)
    {
        if (type == m_connType)
        {
            HandleNetworkBroken();
        }
    }

    void HandleNetworkBroken()
    {
        // Subscribers run before the monitor unregisters its disconnect handler and disables
        // itself.
        NotifyLoseConnection();
        StopMonitor();
    }

    public void Update()
    {
        if (!m_isEnabled)
        {
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            HandleNetworkBroken();
            return;
        }

        float curTime = Time.realtimeSinceStartup;
        float deltaTime = curTime - m_lastTimeSendHeartBeat;

        // A heartbeat is outstanding and its reply is late: with one sent at t=100, the link
        // counts as broken on the first frame after t=110.
        if (!m_isPreviousHeartBeatReceived && deltaTime > m_heartBeatTimeout)
        {
            HandleNetworkBroken();
            return;
        }

        if (deltaTime > m_heartBeatInterval)
        {
            m_lastTimeSendHeartBeat = Time.realtimeSinceStartup;
            m_isPreviousHeartBeatReceived = false;
            SendHeartBeat();
        }
    }

    void SendHeartBeat()
    {
        SkyWarProto.CSMsg reqMsg = NetworkSys.Instance.BuildCSMsg((int) SkyWarProto.ECSMsgType.CS_MSG_HEART_BEAT);

        // The reply callback sets the received flag only when the body holds a heartbeat response;
        // otherwise the flag stays false and Update's timeout check ends the connection.
        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, delegate(CSMsgResult result, SkyWarProto.CSMsg rspMsg)
        {
            SkyWarProto.CSHeartBeatRsp rspBody = rspMsg.stBody.stHeartBeatRsp;

            if (rspBody != null)
            {
                m_isPreviousHeartBeatReceived = true;
            }
            else
            {
                Debug.LogError("heart beat rsp is null");
            }
        }, this, m_connType);
    }

    void NotifyLoseConnection()
    {
        if (null != m_onLoseConnection)
            m_onLoseConnection(this);
    }

}
