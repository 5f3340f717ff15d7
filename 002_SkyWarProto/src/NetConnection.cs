using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using SkyWarProto;
using UnityEngine;

/// <summary>
/// One TCP link to a server. Connecting, reading and writing run on background threads; what they
/// produce is queued and handed on from Update, on the main thread. Each message is one packet: a
/// NetMsgHead (big-endian, unMsgLen = length of the whole packet) followed by the packed CSMsg.
/// A reply is the request's ID + 1: it runs the oldest pending callback waiting for that ID, then
/// every handler registered for the ID.
/// </summary>
public class NetConnection
{
    private class PendingMsg
    {
        public uint rspMsgID;
        public MsgProcessCallback callback;
        public object sender;
    }

    public NetConnectionType connectorType;

    private INetConnectionEvent m_eventHandler;
    private Dictionary<uint, List<MsgProcessCallback>> m_msgHandlers = new Dictionary<uint, List<MsgProcessCallback>>();
    private List<PendingMsg> m_pendingMsgs = new List<PendingMsg>();
    private Queue<KeyValuePair<int, Action>> m_mainThreadQueue = new Queue<KeyValuePair<int, Action>>();
    private byte[] m_packBuffer = new byte[NetworkConfig.MaxPacketSize];

    // Bumped by every Create and Disconnect: whatever an older link still queues is dropped.
    private int m_linkId;
    private TcpClient m_client;
    private BlockingCollection<byte[]> m_sendQueue;
    private bool m_everConnected;

    public NetConnection(NetConnectionType type, INetConnectionEvent eventHandler)
    {
        connectorType = type;
        m_eventHandler = eventHandler;
    }

    public void Initialize()
    {
        // Nothing to set up: the tables exist from construction and a link starts with Create.
    }

    /// <summary>
    /// Closes the link and drops the callbacks still waiting. Registered handlers stay: the systems
    /// that registered them remove them.
    /// </summary>
    public void UnInitialize()
    {
        Disconnect();
        lock (m_mainThreadQueue)
        {
            m_mainThreadQueue.Clear();
        }
    }

    /// <summary>
    /// Starts connecting and returns at once; the outcome comes through the event handler. A
    /// connection that was connected before reports the new link as a reconnect too.
    /// </summary>
    public bool Create(string host, int port)
    {
        Disconnect();
        int linkId = m_linkId;
        bool reconnect = m_everConnected;
        if (reconnect)
        {
            m_eventHandler.OnPrepareReconnect(this);
        }

        Thread thread = new Thread(() => Run(host, port, linkId, reconnect));
        thread.IsBackground = true;
        thread.Start();
        return true;
    }

    /// <summary>
    /// Closing by request is not reported; only a link the server or the network drops is.
    /// </summary>
    public void Disconnect()
    {
        TcpClient client;
        BlockingCollection<byte[]> sendQueue;
        lock (m_mainThreadQueue)
        {
            m_linkId++;
            client = m_client;
            sendQueue = m_sendQueue;
            m_client = null;
            m_sendQueue = null;
        }

        if (sendQueue != null)
        {
            sendQueue.CompleteAdding();
        }

        if (client != null)
        {
            client.Close();
        }

        m_pendingMsgs.Clear();
    }

    public void Update()
    {
        while (true)
        {
            KeyValuePair<int, Action> item;
            lock (m_mainThreadQueue)
            {
                if (m_mainThreadQueue.Count == 0)
                {
                    return;
                }
                item = m_mainThreadQueue.Dequeue();
                if (item.Key != m_linkId)
                {
                    continue;
                }
            }
            item.Value();
        }
    }

    public void RegisterMsgHandler(uint uiRecvMsgID, MsgProcessCallback callback)
    {
        List<MsgProcessCallback> list;
        if (!m_msgHandlers.TryGetValue(uiRecvMsgID, out list))
        {
            list = new List<MsgProcessCallback>();
            m_msgHandlers.Add(uiRecvMsgID, list);
        }
        list.Add(callback);
    }

    public void UnRegisterMsgHandler(uint uiRecvMsgID, MsgProcessCallback callback)
    {
        List<MsgProcessCallback> list;
        if (m_msgHandlers.TryGetValue(uiRecvMsgID, out list))
        {
            list.Remove(callback);
        }
    }

    /// <summary>
    /// Packs and sends the message. With a callback, the reply (ID + 1) is handed to it; the sender
    /// keys RemoveSeqMsg. The last argument is passed as null by every caller and is not used.
    /// </summary>
    public void SendCSMsg(CSMsg msg, MsgProcessCallback callback, object sender, object userData)
    {
        int usedSize = 0;
        DrError.ErrorType err = msg.pack(m_packBuffer, m_packBuffer.Length, ref usedSize);
        if (err != DrError.ErrorType.DR_NO_ERROR)
        {
            Debug.LogError("pack msg " + msg.stHead.unMsgID + " failed: " + err);
            return;
        }

        if (!Send(m_packBuffer, usedSize, msg.stHead.uiUid))
        {
            Debug.LogError("msg " + msg.stHead.unMsgID + " not sent: " + connectorType + " is not connected");
            return;
        }

        if (callback != null)
        {
            PendingMsg pending = new PendingMsg();
            pending.rspMsgID = (uint)msg.stHead.unMsgID + 1;
            pending.callback = callback;
            pending.sender = sender;
            m_pendingMsgs.Add(pending);
        }
    }

    /// <summary>
    /// Sends bytes that already hold a packed CSMsg.
    /// </summary>
    public void SendLuaCSMsg(byte[] data, int len)
    {
        if (!Send(data, len, 0))
        {
            Debug.LogError("lua msg not sent: " + connectorType + " is not connected");
        }
    }

    public void RemoveSeqMsg(object sender)
    {
        m_pendingMsgs.RemoveAll(p => p.sender == sender);
    }

    private bool Send(byte[] data, int len, uint uid)
    {
        NetMsgHead head = new NetMsgHead();
        head.unMsgLen = (ushort)(NetworkConfig.PacketHeaderSize + len);
        head.uiUid = uid;

        byte[] packet = new byte[head.unMsgLen];
        packet[0] = (byte)(head.unMsgLen >> 8);
        packet[1] = (byte)head.unMsgLen;
        packet[2] = head.byCmd;
        packet[3] = head.byFlag;
        packet[4] = (byte)(head.uiUid >> 24);
        packet[5] = (byte)(head.uiUid >> 16);
        packet[6] = (byte)(head.uiUid >> 8);
        packet[7] = (byte)head.uiUid;
        Buffer.BlockCopy(data, 0, packet, NetworkConfig.PacketHeaderSize, len);

        lock (m_mainThreadQueue)
        {
            if (m_sendQueue == null)
            {
                return false;
            }
            m_sendQueue.Add(packet);
        }
        return true;
    }

    private void Post(int linkId, Action action)
    {
        lock (m_mainThreadQueue)
        {
            m_mainThreadQueue.Enqueue(new KeyValuePair<int, Action>(linkId, action));
        }
    }

    /// <summary>
    /// Background thread of one link: connects (up to MaxReTryTimes attempts within MaxTimeOut),
    /// starts the writer, then reads packets until the link ends.
    /// </summary>
    private void Run(string host, int port, int linkId, bool reconnect)
    {
        TcpClient client = null;
        NetResult error = NetResult.ConnectError;
        string errorStr = null;
        DateTime deadline = DateTime.UtcNow.AddSeconds(NetworkConfig.MaxTimeOut);
        for (int i = 0; i < NetworkConfig.MaxReTryTimes && client == null; i++)
        {
            if (i > 0)
            {
                Post(linkId, () => m_eventHandler.OnTryReconnectSrv(this));
            }

            TcpClient attempt = new TcpClient();
            try
            {
                attempt.ReceiveBufferSize = NetworkConfig.SocketBufferSize;
                attempt.SendBufferSize = NetworkConfig.SocketBufferSize;
                int left = Math.Max(0, (int)(deadline - DateTime.UtcNow).TotalMilliseconds);
                if (!attempt.ConnectAsync(host, port).Wait(left))
                {
                    attempt.Close();
                    Post(linkId, () => m_eventHandler.OnConnectTimeOut(this));
                    return;
                }
                client = attempt;
            }
            catch (Exception e)
            {
                attempt.Close();
                Exception cause = e.GetBaseException();
                SocketException socketError = cause as SocketException;
                error = socketError != null && socketError.SocketErrorCode == SocketError.HostNotFound
                    ? NetResult.ParseIPError
                    : (cause is ArgumentException ? NetResult.InvalidIpAddress : NetResult.ConnectError);
                errorStr = cause.Message;
            }
        }

        if (client == null)
        {
            Post(linkId, () => m_eventHandler.OnConnectError(this, error, errorStr));
            return;
        }

        BlockingCollection<byte[]> sendQueue = new BlockingCollection<byte[]>();
        lock (m_mainThreadQueue)
        {
            if (linkId != m_linkId)
            {
                client.Close();
                return;
            }
            m_client = client;
            m_sendQueue = sendQueue;
        }

        NetworkStream stream = client.GetStream();
        Thread writer = new Thread(() => WriteLoop(stream, sendQueue, linkId));
        writer.IsBackground = true;
        writer.Start();

        Post(linkId, () =>
        {
            m_everConnected = true;
            m_eventHandler.OnConnected(this, NetResult.NoError);
            if (reconnect)
            {
                m_eventHandler.OnReconnected(this, NetResult.NoError);
                m_eventHandler.OnReconnectSuccess(this);
            }
        });

        ReadLoop(stream, linkId);
    }

    private void ReadLoop(NetworkStream stream, int linkId)
    {
        int headSize = NetworkConfig.PacketHeaderSize;
        byte[] head = new byte[headSize];
        NetResult result = NetResult.SocketClosed;
        try
        {
            while (ReadFully(stream, head, headSize))
            {
                int packetLen = (head[0] << 8) | head[1];
                if (packetLen < headSize)
                {
                    result = NetResult.ReadDataError;
                    break;
                }

                byte[] body = new byte[packetLen - headSize];
                if (!ReadFully(stream, body, body.Length))
                {
                    break;
                }

                CSMsg msg = new CSMsg();
                int usedSize = 0;
                DrError.ErrorType err = msg.unpack(body, body.Length, ref usedSize);
                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    Post(linkId, () => Debug.LogError("unpack msg " + msg.stHead.unMsgID + " failed: " + err));
                    continue;
                }
                Post(linkId, () => Dispatch(msg));
            }
        }
        catch (Exception)
        {
            result = NetResult.ReadDataError;
        }
        Post(linkId, () => OnLinkLost(result));
    }

    private void WriteLoop(NetworkStream stream, BlockingCollection<byte[]> sendQueue, int linkId)
    {
        try
        {
            foreach (byte[] packet in sendQueue.GetConsumingEnumerable())
            {
                stream.Write(packet, 0, packet.Length);
            }
        }
        catch (Exception)
        {
            Post(linkId, () => OnLinkLost(NetResult.WriteDataError));
        }
    }

    private static bool ReadFully(Stream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n <= 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    private void OnLinkLost(NetResult result)
    {
        Disconnect();
        m_eventHandler.OnDisconnected(this, result);
    }

    private void Dispatch(CSMsg msg)
    {
        uint msgID = msg.stHead.unMsgID;
        for (int i = 0; i < m_pendingMsgs.Count; i++)
        {
            if (m_pendingMsgs[i].rspMsgID == msgID)
            {
                PendingMsg pending = m_pendingMsgs[i];
                m_pendingMsgs.RemoveAt(i);
                pending.callback(CSMsgResult.Success, msg);
                break;
            }
        }

        List<MsgProcessCallback> list;
        if (m_msgHandlers.TryGetValue(msgID, out list))
        {
            foreach (MsgProcessCallback handler in list.ToArray())
            {
                handler(CSMsgResult.Success, msg);
            }
        }
    }
}
