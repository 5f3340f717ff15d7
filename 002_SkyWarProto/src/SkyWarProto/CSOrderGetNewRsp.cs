/*
 * Reply listing newly generated orders followed by the time of the next one: an Int32 count, that
 * many OrderUnit records, then a UInt32 time.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// Newly generated orders and when the next one comes.
    /// </summary>
    [Serializable]
    public class CSOrderGetNewRsp : ProtoBase
    {
        public List<OrderUnit> astOrderList = new List<OrderUnit>();
        public uint uiNextNewOrderTime;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astOrderList.Count);
            for (int i = 0; ret == 0 && i < astOrderList.Count; i++) ret = astOrderList[i].pack(dstBuf, cutVer);
            // Written after the list, so a reader must get through every OrderUnit before it
            // reaches this value.
            if (ret == 0) ret = dstBuf.WriteUInt32(uiNextNewOrderTime);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            // An entry is added before it is unpacked, so a failing OrderUnit stays in the list
            // half filled and the time is then not read.
            if (ret == 0) astOrderList.Clear();
            for (int i = 0; ret == 0 && i < count0; i++) { OrderUnit v = new OrderUnit(); astOrderList.Add(v); ret = v.unpack(srcBuf, cutVer); }
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiNextNewOrderTime);
            return ret;
        }
    }
}
