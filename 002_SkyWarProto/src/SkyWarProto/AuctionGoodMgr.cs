/*
 * Serializes the role's auction list as an int32 count followed by each AuctionInfo in list order,
 * and reads it back the same way. Every step runs only while the previous one returned 0, so the
 * first error code is returned and nothing after it is written or read.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// The auction entries of a role.
    /// </summary>
    [Serializable]
    public class AuctionGoodMgr : ProtoBase
    {
        public List<AuctionInfo> astAuctionList = new List<AuctionInfo>();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astAuctionList.Count);
            for (int i = 0; ret == 0 && i < astAuctionList.Count; i++) ret = astAuctionList[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            if (ret == 0) astAuctionList.Clear();
            // Each entry is added before it is read, so an entry that fails stays in the list with
            // partial data.
            for (int i = 0; ret == 0 && i < count0; i++) { AuctionInfo v = new AuctionInfo(); astAuctionList.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
