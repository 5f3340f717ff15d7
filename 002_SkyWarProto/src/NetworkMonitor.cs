/*
 * Core system that owns one ConnectionMonitor per registered connection type and reacts when any
 * of them reports a lost link. Initialize registers monitors for the game and world map servers,
 * StartMonitor enables one by type, and Update forwards the frame tick to the enabled ones. On a
 * loss, every monitor is stopped, a LoseConnection event is published, and a confirm dialog leads
 * to logout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RegisterSystem(typeof(NetworkMonitor))]
public class NetworkMonitor : TCoreSystem<NetworkMonitor>, IInitializeable, IUpdateable
{
    /// <summary>
    /// Both collections hold the same monitors: the list gives ordered iteration, the dictionary
    /// lookup by connection type.
    /// </summary>
    private List<ConnectionMonitor> m_list = new List<ConnectionMonitor>(5);
    private Dictionary<NetConnectionType, ConnectionMonitor> m_dict = new Dictionary<NetConnectionType, ConnectionMonitor>(5);

    public void Initialize()
    {
        Register(new ConnectionMonitor(NetConnectionType.GameServer));
        Register(new ConnectionMonitor(NetConnectionType.WorldMapServer));
    }

    public void UnInitialize()
    {
        StopAllMonitor();
    }

    public void StartMonitor(NetConnectionType type)
    {
        Debug.Log("Start Network Monitor");

        ConnectionMonitor m = null;
        if (m_dict.TryGetValue(type, out m))
        {
            m.StartMonitor();
        }
        else
        {
            Debug.LogError("not registered type:" + type);
        }
    }

    public void StopAllMonitor()
    {
        Debug.Log("Stop Network Monitor");

        for (int i = 0; i < m_list.Count; i++)
        {
            ConnectionMonitor m = m_list[i];
            m.StopMonitor();
        }
    }

    public void Update()
    {
        if (m_list.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < m_list.Count; i++)
        {
            ConnectionMonitor m = m_list[i];

            if (m.Enabled)
            {
                m.Update();
            }
        }
    }

    public void Register(ConnectionMonitor m)
    {
        m_list.Add(m);
        // Dictionary.Add throws on a second monitor for the same connection type, after the list
        // has already received it.
        m_dict.Add(m.ConnectionType, m);

        m.onLoseConnectionHandler += OnLoseConnection;
    }

    private void OnLoseConnection(ConnectionMonitor m)
    {
        StopAllMonitor();

        LoseConnection evt = GameEvents.Get<LoseConnection>();
        EventSys.Instance.Publish(evt);

        Debug.Log("Application.isPlaying:" + Application.isPlaying);
        UISys.Instance.ShowConfirm(TextData.GetText((int)TextID.TEXT_NETWORK_TIMEOUT_RECONNECT), delegate()
        {
            LoginMgr.Instance.Logout();
        }, null, "Common/confirm_ui_window_ok_only");
    }
}
