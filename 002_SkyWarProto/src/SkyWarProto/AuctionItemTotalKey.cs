/*
 * Writes the single equipment config id as one int32 and reads it back, returning whatever the
 * buffer call returned.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// What auction offers are grouped by: the equipment config id.
    /// </summary>
    [Serializable]
    public class AuctionItemTotalKey : ProtoBase
    {
        /// <summary>
        /// This is the only field, so pack and unpack each make exactly one buffer call.
        /// </summary>
        public int iEquipCfgID;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iEquipCfgID);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iEquipCfgID);
            return ret;
        }
    }
}
