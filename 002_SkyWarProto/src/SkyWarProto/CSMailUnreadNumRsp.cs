/*
 * Reply with two unread counts, report mails then system mails, each an Int32 in that order on the
 * wire.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// How many report and system mails are unread.
    /// </summary>
    [Serializable]
    public class CSMailUnreadNumRsp : ProtoBase
    {
        public int ireport_num;
        public int isystem_num;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(ireport_num);
            if (ret == 0) ret = dstBuf.WriteInt32(isystem_num);
            return ret;
        }

        /// <summary>
        /// Reads in pack's order; swapping the two lines on either side would silently exchange the
        /// counts, since both are plain Int32 values.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref ireport_num);
            if (ret == 0) ret = srcBuf.ReadInt32(ref isystem_num);
            return ret;
        }
    }
}
