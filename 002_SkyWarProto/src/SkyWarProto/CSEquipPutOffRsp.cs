/*
 * Uses the same three int32 fields in the same order as the put-off request: hero uid, equipment
 * uid, slot index. It stops at the first nonzero result.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// The slot that was emptied.
    /// </summary>
    [Serializable]
    public class CSEquipPutOffRsp : ProtoBase
    {
        public int iUidHero;
        public int iUidEquip;
        /// <summary>
        /// The layout matches the request byte for byte, so a packed request unpacks as a response
        /// with equal values.
        /// </summary>
        public int iEquipIdx;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidHero);
            if (ret == 0) ret = dstBuf.WriteInt32(iUidEquip);
            if (ret == 0) ret = dstBuf.WriteInt32(iEquipIdx);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidHero);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iUidEquip);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iEquipIdx);
            return ret;
        }
    }
}
