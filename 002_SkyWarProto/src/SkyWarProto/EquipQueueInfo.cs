/*
 * One equipment in a factory's making queue, sent as just its Int32 config id.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// One equipment waiting in a factory's making queue.
    /// </summary>
    [Serializable]
    public class EquipQueueInfo : ProtoBase
    {
        public int iCfgIDEquip;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iCfgIDEquip);
            return ret;
        }

        /// <summary>
        /// On a short buffer the read fails and iCfgIDEquip keeps its previous value.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iCfgIDEquip);
            return ret;
        }
    }
}
