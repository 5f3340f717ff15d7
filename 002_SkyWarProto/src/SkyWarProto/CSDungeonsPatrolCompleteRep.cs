/*
 * Serializes only the troop uid as one int32, returning the result of the single buffer call.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Reports a troop's patrol as finished.
    /// </summary>
    [Serializable]
    public class CSDungeonsPatrolCompleteRep : ProtoBase
    {
        /// <summary>
        /// This is the same lone-int32 layout as the box request, so the bytes alone do not show
        /// which of the two a buffer holds.
        /// </summary>
        public int iUidTroops;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidTroops);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidTroops);
            return ret;
        }
    }
}
