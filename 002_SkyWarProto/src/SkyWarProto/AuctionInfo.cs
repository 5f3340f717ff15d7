/*
 * Writes and reads the goods, then the price, then the index, in that fixed order. Unpack must
 * mirror pack exactly, and a nonzero result from any step skips the rest and is returned.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// One auction entry of a role: the goods on sale, its price and its slot index.
    /// </summary>
    [Serializable]
    public class AuctionInfo : ProtoBase
    {
        public GoodInfo stGood = new GoodInfo();
        public int iPrice;
        public int iIndex;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stGood.pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(iPrice);
            if (ret == 0) ret = dstBuf.WriteInt32(iIndex);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            // The nested GoodInfo comes first in the stream, so any change to its layout shifts
            // every field after it.
            ret = stGood.unpack(srcBuf, cutVer);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iPrice);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iIndex);
            return ret;
        }
    }
}
