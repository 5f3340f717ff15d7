/*
 * Reply carrying a page of mail briefs as an Int32 count followed by each CSMailBriefInfo in list
 * order.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// A page of mail briefs.
    /// </summary>
    [Serializable]
    public class CSMailListRsp : ProtoBase
    {
        public List<CSMailBriefInfo> astbrief = new List<CSMailBriefInfo>();

        /// <summary>
        /// The count goes first so unpack knows how many entries follow; packing stops at the first
        /// element that fails.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astbrief.Count);
            for (int i = 0; ret == 0 && i < astbrief.Count; i++) ret = astbrief[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            // Clears only after the count read succeeds; each entry is added before it is
            // unpacked, so a failure leaves the partly read one in the list, and a count of 0 or
            // less gives an empty list.
            if (ret == 0) astbrief.Clear();
            for (int i = 0; ret == 0 && i < count0; i++) { CSMailBriefInfo v = new CSMailBriefInfo(); astbrief.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
