/*
 * Request to mark all mails of one type as read, carrying that type as a single UInt32.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Marks every mail of one type as read.
    /// </summary>
    [Serializable]
    public class CSMailTagAllReq : ProtoBase
    {
        /// <summary>
        /// Values of uitype are not checked here; any UInt32 passes through pack and unpack
        /// unchanged.
        /// </summary>
        public uint uitype;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteUInt32(uitype);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadUInt32(ref uitype);
            return ret;
        }
    }
}
