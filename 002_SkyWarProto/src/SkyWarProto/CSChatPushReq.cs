/*
 * Packs the message with a 1024 limit and then the icon as an unsigned int32, and unpacks them in
 * that order, stopping at the first nonzero result.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Sends a chat line with the sender's icon.
    /// </summary>
    [Serializable]
    public class CSChatPushReq : ProtoBase
    {
        /// <summary>
        /// Empty rather than null by default. The limit in pack and unpack must match.
        /// </summary>
        public string szMsg = string.Empty;
        public uint uiIcon;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteString(szMsg, 1024);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiIcon);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadString(ref szMsg, 1024);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiIcon);
            return ret;
        }
    }
}
