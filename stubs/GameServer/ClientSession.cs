// Stand-in for the game server (not the server): one client link. Each message is one packet, as
// the game's NetConnection frames it: an 8-byte NetMsgHead (big-endian; unMsgLen = whole packet
// length, then byCmd, byFlag, uiUid) followed by the packed CSMsg.
using System;
using System.IO;
using System.Net.Sockets;
using SkyWarProto;

public class ClientSession
{
    private const int HeadSize = 8;

    private readonly TcpClient m_client;
    private readonly NetworkStream m_stream;
    private readonly object m_writeLock = new object();

    /// <summary>The role this link logged in as; null until a login succeeds.</summary>
    public RoleState Role;

    /// <summary>Uid handed out with result 10 to an unknown open id, waiting for its create request.</summary>
    public uint PendingUid;
    public string PendingOpenID;

    public ClientSession(TcpClient client)
    {
        m_client = client;
        m_stream = client.GetStream();
    }

    /// <summary>Next message, or null when the client has closed the link.</summary>
    public CSMsg Read()
    {
        byte[] head = new byte[HeadSize];
        if (!ReadFully(head))
        {
            return null;
        }
        int packetLen = (head[0] << 8) | head[1];
        if (packetLen < HeadSize)
        {
            throw new InvalidDataException("packet length " + packetLen);
        }
        byte[] body = new byte[packetLen - HeadSize];
        if (!ReadFully(body))
        {
            return null;
        }
        CSMsg msg = new CSMsg();
        int used = 0;
        DrError.ErrorType err = msg.unpack(body, body.Length, ref used);
        if (err != DrError.ErrorType.DR_NO_ERROR)
        {
            throw new InvalidDataException("unpack msg " + msg.stHead.unMsgID + ": " + err);
        }
        return msg;
    }

    public void Send(CSMsg msg)
    {
        byte[] buffer = new byte[ushort.MaxValue];
        int used = 0;
        DrError.ErrorType err = msg.pack(buffer, buffer.Length - HeadSize, ref used);
        if (err != DrError.ErrorType.DR_NO_ERROR)
        {
            throw new InvalidDataException("pack msg " + msg.stHead.unMsgID + ": " + err);
        }
        int packetLen = used + HeadSize;
        byte[] packet = new byte[packetLen];
        packet[0] = (byte)(packetLen >> 8);
        packet[1] = (byte)packetLen;
        uint uid = msg.stHead.uiUid;
        packet[4] = (byte)(uid >> 24);
        packet[5] = (byte)(uid >> 16);
        packet[6] = (byte)(uid >> 8);
        packet[7] = (byte)uid;
        Buffer.BlockCopy(buffer, 0, packet, HeadSize, used);
        lock (m_writeLock)
        {
            m_stream.Write(packet, 0, packetLen);
        }
    }

    public void Close()
    {
        m_client.Close();
    }

    private bool ReadFully(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = m_stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }
}
