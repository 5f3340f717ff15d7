using System;

namespace SkyWarProto
{
    /// <summary>
    /// Asks for a page of mail briefs of one type (1 system, 2 report) from an index.
    /// </summary>
    [Serializable]
    public class CSMailListReq : ProtoBase
    {
        public uint uitype;
        public uint uistart;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteUInt32(uitype);
            if (ret == 0) ret = dstBuf.WriteUInt32(uistart);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadUInt32(ref uitype);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uistart);
            return ret;
        }
    }
}
