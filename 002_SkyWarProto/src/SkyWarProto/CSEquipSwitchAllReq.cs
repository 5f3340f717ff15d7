/*
 * Request to switch a hero to a stored equipment set, carrying the hero uid and the chosen
 * container id as two Int32 values, packed and unpacked in the same order.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Switches a hero to another stored equipment set.
    /// </summary>
    [Serializable]
    public class CSEquipSwitchAllReq : ProtoBase
    {
        public int iUidHero;
        public int iSelContainerID;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidHero);
            if (ret == 0) ret = dstBuf.WriteInt32(iSelContainerID);
            return ret;
        }

        /// <summary>
        /// If reading the hero uid fails, the container id is not read and keeps its earlier value.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidHero);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iSelContainerID);
            return ret;
        }
    }
}
