using System;

namespace SkyWarProto
{
    /// <summary>
    /// One goods entry (hero, item or equipment, told apart by the config id range):
    /// unique id, config id, count and how many references hold it.
    /// </summary>
    [Serializable]
    public class GoodInfo : ProtoBase
    {
        public int iUidGood;
        public int iCfgID;
        public int iCount;
        public int iRefCount;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidGood);
            if (ret == 0) ret = dstBuf.WriteInt32(iCfgID);
            if (ret == 0) ret = dstBuf.WriteInt32(iCount);
            if (ret == 0) ret = dstBuf.WriteInt32(iRefCount);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidGood);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iCfgID);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iCount);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iRefCount);
            return ret;
        }
    }
}
