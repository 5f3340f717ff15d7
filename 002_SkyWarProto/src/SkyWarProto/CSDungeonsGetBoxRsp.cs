/*
 * Hands both directions to the reward bag, so its wire form is exactly a BackPacketMgr: an int32
 * count followed by the goods.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// The rewards of the box.
    /// </summary>
    [Serializable]
    public class CSDungeonsGetBoxRsp : ProtoBase
    {
        /// <summary>
        /// Created up front, so unpack fills an existing bag.
        /// </summary>
        public BackPacketMgr stRewardGoods = new BackPacketMgr();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stRewardGoods.pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stRewardGoods.unpack(srcBuf, cutVer);
            return ret;
        }
    }
}
