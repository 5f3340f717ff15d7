/*
 * One finished item waiting in a factory, sent as a single Int32 config id with the same layout as
 * EquipQueueInfo.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// One finished item waiting to be collected from a factory.
    /// </summary>
    [Serializable]
    public class GoodMakeInfoSnapshot : ProtoBase
    {
        public int iCfgID;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iCfgID);
            return ret;
        }

        /// <summary>
        /// Returns the read result unchanged; the field stays as it was on failure.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iCfgID);
            return ret;
        }
    }
}
