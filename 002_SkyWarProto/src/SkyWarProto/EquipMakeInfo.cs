/*
 * Carries the making progress of one equipment kind as three Int32 values, config id, experience
 * and quality, in that order; it is the element EquipMakeInfoMgr sends in its list.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Making progress of one equipment kind: config id, experience and quality.
    /// </summary>
    [Serializable]
    public class EquipMakeInfo : ProtoBase
    {
        public int iCfgIDEquip;
        public int iExp;
        public int iQuality;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iCfgIDEquip);
            if (ret == 0) ret = dstBuf.WriteInt32(iExp);
            if (ret == 0) ret = dstBuf.WriteInt32(iQuality);
            return ret;
        }

        /// <summary>
        /// Reads the fields in pack's order and stops at the first failure, leaving later fields
        /// with their earlier values.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iCfgIDEquip);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iExp);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iQuality);
            return ret;
        }
    }
}
