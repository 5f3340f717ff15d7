using UnityEngine;

/// <summary>
/// Fields are ushort, byte, byte and uint: 2 + 1 + 1 + 4 = 8 bytes, with the uint at offset 4.
/// </summary>
public struct NetMsgHead
{
    public ushort unMsgLen;
    public byte byCmd;
    public byte byFlag;
    public uint uiUid;
}

public interface IRpcCall
{
    void Invoke();
}

public delegate void MsgProcessCallback(CSMsgResult result, SkyWarProto.CSMsg msg);

public delegate void ReceivedDataHandler();

public delegate void ReconnectEventHandler(NetResult result);

public enum NetConnectionType
{
    Unknown = 0,
    LoginServer = 1,
    GameServer = 2,
    WorldMapServer = 3
}

public enum NetExceptionProcessType
{
    NO_PROCESS = 0,
    USER_PROCESS = 1
}

/// <summary>
/// NoError is 0 and UnknownError is -1; every other failure is positive.
/// </summary>
public enum NetResult
{
    UnknownError = -1,
    NoError = 0,
    ParseIPError = 1,
    NoBufferSpaceValid = 2,
    InvalidIpAddress = 3,
    ConnectError = 4,
    ReadDataError = 5,
    WriteDataError = 6,
    SocketClosed = 7
}

public static class NetworkConstant
{
    public const short LogicResultSuccess = 0;
}

// A second LoginChannel: the one in LoginMgr.cs builds (its numbering is the one saved in PlayerPrefs; this one swaps Google and GameCenter); SKYWAR_DUPLICATE is never defined.
#if SKYWAR_DUPLICATE
public enum LoginChannel
{
    Visitor = 0,
    GameCenter = 1,
    Google = 2,
    Facebook = 3
}
#endif

public enum Platform
{
    ESP_General = 0,
    ESP_AppStore = 10001,
    ESP_GooglePlay = 10002,
    ESP_Debug = 10004
}
