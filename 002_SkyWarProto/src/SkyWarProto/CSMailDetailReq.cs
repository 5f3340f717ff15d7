/*
 * Request for one full mail, identified by a single UInt32 mail id that pack writes and unpack
 * reads back.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Asks for a whole mail.
    /// </summary>
    [Serializable]
    public class CSMailDetailReq : ProtoBase
    {
        public uint uimail_id;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteUInt32(uimail_id);
            return ret;
        }

        /// <summary>
        /// On failure uimail_id is left unchanged and the read error is returned as is.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadUInt32(ref uimail_id);
            return ret;
        }
    }
}
