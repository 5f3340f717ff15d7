/*
 * Packs the grouping key, then count and price as int32 values, and unpacks them in the same
 * order, stopping at the first nonzero result.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// All offers of one kind at one price, with their total count.
    /// </summary>
    [Serializable]
    public class AuctionItemTotal : ProtoBase
    {
        /// <summary>
        /// Created up front so pack and unpack never meet a null key; unpack fills this instance
        /// instead of making a new one.
        /// </summary>
        public AuctionItemTotalKey stItemKey = new AuctionItemTotalKey();
        public int iCount;
        public int iPrice;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stItemKey.pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(iCount);
            if (ret == 0) ret = dstBuf.WriteInt32(iPrice);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stItemKey.unpack(srcBuf, cutVer);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iCount);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iPrice);
            return ret;
        }
    }
}
