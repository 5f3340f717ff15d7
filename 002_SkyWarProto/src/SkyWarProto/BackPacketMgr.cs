/*
 * Writes the goods as an int32 count followed by each GoodInfo, and reads them back into the same
 * list after clearing it. The first nonzero result ends the loop and is returned.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// A bag: a count-prefixed list of goods.
    /// </summary>
    [Serializable]
    public class BackPacketMgr : ProtoBase
    {
        public List<GoodInfo> astObjGoodList = new List<GoodInfo>();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astObjGoodList.Count);
            for (int i = 0; ret == 0 && i < astObjGoodList.Count; i++) ret = astObjGoodList[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            // A zero or negative count leaves the list cleared and empty, because the loop then
            // does not run. If the count read fails, the old contents stay.
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            if (ret == 0) astObjGoodList.Clear();
            for (int i = 0; ret == 0 && i < count0; i++) { GoodInfo v = new GoodInfo(); astObjGoodList.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
