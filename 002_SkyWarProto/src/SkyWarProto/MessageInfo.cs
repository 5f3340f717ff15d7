/*
 * One chat message sent as the sender's RankRoleInfo, a UInt32 send time and the text as a string
 * bounded by 1024, in that order.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// One chat message: the sender, the send time and the text.
    /// </summary>
    [Serializable]
    public class MessageInfo : ProtoBase
    {
        public RankRoleInfo stSenderInfo = new RankRoleInfo();
        public uint uiSendTime;
        public string szContent = string.Empty;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stSenderInfo.pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiSendTime);
            if (ret == 0) ret = dstBuf.WriteString(szContent, 1024);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stSenderInfo.unpack(srcBuf, cutVer);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiSendTime);
            // A length prefix above 1024, counting the closing NUL, fails with
            // DR_ERROR_STRING_TOO_LONG; the sender and the time are already filled by then.
            if (ret == 0) ret = srcBuf.ReadString(ref szContent, 1024);
            return ret;
        }
    }
}
