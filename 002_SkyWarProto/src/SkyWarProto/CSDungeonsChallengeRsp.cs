/*
 * Serializes the win flag as an int32, then the reward bag, then the log bytes as an int32 count
 * followed by one signed byte per element. Each step runs only while the previous one returned 0.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// Challenge result: won or not, the rewards and the compressed battle log.
    /// </summary>
    [Serializable]
    public class CSDungeonsChallengeRsp : ProtoBase
    {
        /// <summary>
        /// Sent as an int32 flag, not as a bool.
        /// </summary>
        public int ibSuccess;
        public BackPacketMgr stRewardGoods = new BackPacketMgr();
        public List<sbyte> acdata = new List<sbyte>();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(ibSuccess);
            if (ret == 0) ret = stRewardGoods.pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(acdata.Count);
            for (int i = 0; ret == 0 && i < acdata.Count; i++) ret = dstBuf.WriteInt8(acdata[i]);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref ibSuccess);
            if (ret == 0) ret = stRewardGoods.unpack(srcBuf, cutVer);
            int count2 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count2);
            if (ret == 0) acdata.Clear();
            // Unlike the object lists, a byte is added only after it was read successfully, so a
            // failed read never adds a placeholder. Example: three bytes travel as the count 3
            // followed by three int8 values.
            for (int i = 0; ret == 0 && i < count2; i++) { sbyte v = 0; ret = srcBuf.ReadInt8(ref v); if (ret == 0) acdata.Add(v); }
            return ret;
        }
    }
}
