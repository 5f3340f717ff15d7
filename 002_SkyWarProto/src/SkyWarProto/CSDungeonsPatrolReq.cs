/*
 * Writes the level uid and then the troop uid as int32 values and reads them in the same order.
 * The second read is skipped when the first returns nonzero.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Sends a troop on patrol in a PVE level.
    /// </summary>
    [Serializable]
    public class CSDungeonsPatrolReq : ProtoBase
    {
        public int iUidDungeons;
        /// <summary>
        /// The troop uid follows the level uid on the wire.
        /// </summary>
        public int iUidTroops;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidDungeons);
            if (ret == 0) ret = dstBuf.WriteInt32(iUidTroops);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidDungeons);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iUidTroops);
            return ret;
        }
    }
}
