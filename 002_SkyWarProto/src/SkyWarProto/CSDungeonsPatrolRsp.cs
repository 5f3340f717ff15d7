/*
 * Carries one unsigned 32-bit time, written with WriteUInt32 and read back with ReadUInt32.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// When the patrol started, in server time.
    /// </summary>
    [Serializable]
    public class CSDungeonsPatrolRsp : ProtoBase
    {
        /// <summary>
        /// Unsigned 32-bit, so values run from 0 to 4294967295.
        /// </summary>
        public uint uiTimeStart;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteUInt32(uiTimeStart);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadUInt32(ref uiTimeStart);
            return ret;
        }
    }
}
