using System;

namespace SkyWarProto
{
    /// <summary>
    /// Head of every message: the message id, which picks the body layout, the length and flag
    /// fields the sender sets, and the uid of the role that sends it.
    /// </summary>
    [Serializable]
    public class CSMsgHead : ProtoBase
    {
        public ushort unMsgID;
        public uint uiLen;
        public byte bFlag;
        public uint uiUid;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = dstBuf.WriteUInt16(unMsgID);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiLen);
            if (ret == 0) ret = dstBuf.WriteInt8((sbyte)bFlag);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiUid);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            sbyte flag = 0;
            DrError.ErrorType ret = srcBuf.ReadUInt16(ref unMsgID);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiLen);
            if (ret == 0) ret = srcBuf.ReadInt8(ref flag);
            if (ret == 0) bFlag = (byte)flag;
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiUid);
            return ret;
        }
    }
}
