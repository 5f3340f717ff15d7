using System;

namespace SkyWarProto
{
    /// <summary>
    /// Where an auction browse starts: role level, major type, quality and the offset
    /// reached; the reply sends the next one back.
    /// </summary>
    [Serializable]
    public class AuctionItemsIndex : ProtoBase
    {
        public int iLevel;
        public int iMajorType;
        public int iQuality;
        public int iOffset;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iLevel);
            if (ret == 0) ret = dstBuf.WriteInt32(iMajorType);
            if (ret == 0) ret = dstBuf.WriteInt32(iQuality);
            if (ret == 0) ret = dstBuf.WriteInt32(iOffset);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iLevel);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iMajorType);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iQuality);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iOffset);
            return ret;
        }
    }
}
