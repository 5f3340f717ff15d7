/*
 * Reply holding one full mail; pack and unpack only delegate to the nested CSMailInfo, passing
 * cutVer through, so the wire layout is exactly that type's.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// The whole mail.
    /// </summary>
    [Serializable]
    public class CSMailDetailRsp : ProtoBase
    {
        /// <summary>
        /// Created up front so unpack can fill it without a null check.
        /// </summary>
        public CSMailInfo stmail = new CSMailInfo();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stmail.pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stmail.unpack(srcBuf, cutVer);
            return ret;
        }
    }
}
