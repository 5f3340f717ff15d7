// Stand-in for the game server (not the server): listens on 127.0.0.1 and answers each request
// through one dispatch table by message id. The table is built from the [MsgHandler(id)] methods of
// this partial class: each job adds its requests as handler methods in a GameServer.<Job>.cs file.
// A request without a handler stays unanswered, as the client allows.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SkyWarProto;

public partial class GameServer
{
    /// <summary>True for the world-map port, which logs roles in without pushing the login data.</summary>
    public readonly bool IsWorldMap;
    public readonly RoleStore Roles;
    public int Port { get; private set; }

    private readonly Dictionary<ushort, Action<ClientSession, CSMsg>> m_handlers = new Dictionary<ushort, Action<ClientSession, CSMsg>>();
    private readonly List<ClientSession> m_sessions = new List<ClientSession>();
    private TcpListener m_listener;

    public GameServer(int port, bool isWorldMap, RoleStore roles)
    {
        Port = port;
        IsWorldMap = isWorldMap;
        Roles = roles;
        foreach (MethodInfo method in typeof(GameServer).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            MsgHandlerAttribute attr = method.GetCustomAttribute<MsgHandlerAttribute>();
            if (attr != null)
            {
                m_handlers.Add(attr.MsgID, (Action<ClientSession, CSMsg>)method.CreateDelegate(typeof(Action<ClientSession, CSMsg>), this));
            }
        }
    }

    /// <summary>Binds 127.0.0.1:Port (0 picks a free port, then Port tells which) and starts accepting.</summary>
    public void Start()
    {
        m_listener = new TcpListener(IPAddress.Loopback, Port);
        m_listener.Start();
        Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
        Log("listening on 127.0.0.1:" + Port);
        new Thread(AcceptLoop) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_listener.Stop();
        lock (m_sessions)
        {
            foreach (ClientSession s in m_sessions)
            {
                s.Close();
            }
            m_sessions.Clear();
        }
    }

    private void AcceptLoop()
    {
        try
        {
            while (true)
            {
                ClientSession session = new ClientSession(m_listener.AcceptTcpClient());
                lock (m_sessions)
                {
                    m_sessions.Add(session);
                }
                new Thread(() => Serve(session)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
            // Stop closed the listener.
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private void Serve(ClientSession session)
    {
        try
        {
            CSMsg req;
            while ((req = session.Read()) != null)
            {
                Action<ClientSession, CSMsg> handler;
                if (!m_handlers.TryGetValue(req.stHead.unMsgID, out handler))
                {
                    Log("no handler for msg " + req.stHead.unMsgID + ", left unanswered");
                    continue;
                }
                // One lock over the whole role store: requests of all links run one at a time.
                lock (Roles)
                {
                    handler(session, req);
                }
            }
        }
        catch (Exception e)
        {
            Log("link closed: " + e.Message);
        }
        lock (m_sessions)
        {
            m_sessions.Remove(session);
        }
        session.Close();
    }

    /// <summary>A message with its head and the body member of that id set up, as the client builds one.</summary>
    private static CSMsg NewMsg(int msgID, uint uid)
    {
        CSMsg msg = new CSMsg();
        msg.stHead.unMsgID = (ushort)msgID;
        msg.stHead.uiUid = uid;
        msg.stBody.construct(msgID);
        return msg;
    }

    /// <summary>The reply to a request: its id + 1.</summary>
    private static CSMsg NewReply(CSMsg req)
    {
        return NewMsg(req.stHead.unMsgID + 1, req.stHead.uiUid);
    }

    private static uint Now()
    {
        return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    private void Log(string text)
    {
        Console.WriteLine("[GameServer" + (IsWorldMap ? "/world" : "") + "] " + text);
    }
}
