using System.Runtime.InteropServices;

public class NetworkConfig
{
    //设置接受数据的Buffer大小
    //这里的最大接受能力，主要还是由单次接受的数据大小决定，也就是
    //SocketBufferSize，过小的值可能一次接受不了完整的数据，需要分多次接受
    public const int SocketBufferSize = 0x1000 * 64;
    //manual set your packet max size
    public const int MaxPacketSize = 1024 * 10;
    public static readonly int PacketHeaderSize = Marshal.SizeOf(typeof(NetMsgHead));

    //将超时时间设为15秒，较长的时间主要考虑到需要迁服的情况
    public const float MaxTimeOut = 15.0f;
    public const byte MaxReTryTimes = 3;
}
