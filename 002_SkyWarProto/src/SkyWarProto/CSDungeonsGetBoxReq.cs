/*
 * Writes the troop uid as a single int32 and reads it back, returning the buffer call's result.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Opens a patrolling troop's reward box.
    /// </summary>
    [Serializable]
    public class CSDungeonsGetBoxReq : ProtoBase
    {
        /// <summary>
        /// This is the only field, so the whole message is one int32.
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
