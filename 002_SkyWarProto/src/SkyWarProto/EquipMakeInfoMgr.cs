/*
 * Wraps a list of EquipMakeInfo records for sending: an Int32 count followed by each record
 * through its own pack and unpack, with cutVer passed along.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// Making progress of every equipment kind.
    /// </summary>
    [Serializable]
    public class EquipMakeInfoMgr : ProtoBase
    {
        public List<EquipMakeInfo> astEquipMakeInfoList = new List<EquipMakeInfo>();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astEquipMakeInfoList.Count);
            for (int i = 0; ret == 0 && i < astEquipMakeInfoList.Count; i++) ret = astEquipMakeInfoList[i].pack(dstBuf, cutVer);
            return ret;
        }

        /// <summary>
        /// The list is replaced, not appended to: it is cleared once the count is read, a count of
        /// 0 or less ends with an empty list, and a record that fails to read stays in it half
        /// filled.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            if (ret == 0) astEquipMakeInfoList.Clear();
            for (int i = 0; ret == 0 && i < count0; i++) { EquipMakeInfo v = new EquipMakeInfo(); astEquipMakeInfoList.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
