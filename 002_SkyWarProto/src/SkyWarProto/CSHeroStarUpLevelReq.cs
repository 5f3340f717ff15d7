/*
 * Request to raise a hero's star level, sending the hero uid and then the star level the client
 * currently sees, each as an Int32.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Raises a hero's star level; the request names the current one.
    /// </summary>
    [Serializable]
    public class CSHeroStarUpLevelReq : ProtoBase
    {
        public int iUidHero;
        public int iCurStarLevel;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidHero);
            if (ret == 0) ret = dstBuf.WriteInt32(iCurStarLevel);
            return ret;
        }

        /// <summary>
        /// Reads the two Int32 values in pack's order; if the uid read fails, iCurStarLevel keeps
        /// whatever it held before.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidHero);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iCurStarLevel);
            return ret;
        }
    }
}
