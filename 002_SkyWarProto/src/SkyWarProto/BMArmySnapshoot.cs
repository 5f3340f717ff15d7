/*
 * Serializes two int32 uids and then the name string, passing a length limit of 32 to both
 * WriteString and ReadString. Reading stops at the first nonzero result.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// What a scout sees of an army: its troop, its uid and the owner's name.
    /// </summary>
    [Serializable]
    public class BMArmySnapshoot : ProtoBase
    {
        public int iUidTroop;
        public int iUidArmy;
        /// <summary>
        /// Starts as an empty string rather than null, so packing a fresh instance has a value to
        /// write. The 32 limit in both methods must stay equal.
        /// </summary>
        public string szName = string.Empty;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidTroop);
            if (ret == 0) ret = dstBuf.WriteInt32(iUidArmy);
            if (ret == 0) ret = dstBuf.WriteString(szName, 32);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidTroop);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iUidArmy);
            if (ret == 0) ret = srcBuf.ReadString(ref szName, 32);
            return ret;
        }
    }
}
