/*
 * Serializes the battle state, then an int32 count and the orders. The byte-array overload wraps
 * the input in a DrReadBuf, runs the stream unpack and reports how many bytes it consumed.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// A full battle log: the battle state and its order stream.
    /// </summary>
    [Serializable]
    public class BattleLog : ProtoBase
    {
        public BattleMgr stbattleData = new BattleMgr();
        public List<BatOrder> astbatOrder = new List<BatOrder>();

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType ret = unpack(srcBuf, cutVer);
            // usedSize is set even when unpacking fails and gives the position the reader reached,
            // so callers must check the return value first.
            usedSize = srcBuf.GetUsedSize();
            return ret;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stbattleData.pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astbatOrder.Count);
            for (int i = 0; ret == 0 && i < astbatOrder.Count; i++) ret = astbatOrder[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stbattleData.unpack(srcBuf, cutVer);
            int count1 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count1);
            // Clearing waits for a good count read, so after an earlier error the old orders
            // remain.
            if (ret == 0) astbatOrder.Clear();
            for (int i = 0; ret == 0 && i < count1; i++) { BatOrder v = new BatOrder(); astbatOrder.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
