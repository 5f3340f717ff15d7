/*
 * Push message announcing one new mail, whose bytes are exactly one CSMailBriefInfo, the same
 * element type CSMailListRsp sends in its list.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Push: a new mail arrived.
    /// </summary>
    [Serializable]
    public class CSMailNewRsp : ProtoBase
    {
        public CSMailBriefInfo stbrief = new CSMailBriefInfo();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stbrief.pack(dstBuf, cutVer);
            return ret;
        }

        /// <summary>
        /// Fills the existing stbrief in place rather than replacing it.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stbrief.unpack(srcBuf, cutVer);
            return ret;
        }
    }
}
