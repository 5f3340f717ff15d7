/*
 * Converts one 32-bit integer setting to and from bytes through DrWriteBuf and DrReadBuf. The
 * byte-array overloads of pack and unpack wrap the caller's buffer and hand it to the
 * buffer-object overloads. Those overloads then report how many bytes were consumed.
 */
using System;

namespace SkyWarProto
{
    #region mcs.player.perspective

    [Serializable]
    public class CSPlayerGamePerspective : ProtoBase
    {
        //默认第一人称，switch对象
        public int iPlayerGamePerspective;

        public CSPlayerGamePerspective() { }

        /// <summary>
        /// Returns success without touching iPlayerGamePerspective, so a new object keeps its field
        /// default of 0.
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Wraps the first size bytes of buffer in a DrWriteBuf and packs into it. The consumed
        /// byte count goes to usedSize even when packing fails.
        /// </summary>
        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            // A cutVer of 0, or any value above CURRVERSION, is replaced by CURRVERSION. Since
            // CURRVERSION is 1, a cutVer of 0 or 7 both end up as 1.
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iPlayerGamePerspective);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // The read must mirror pack: one Int32 taken from the same position, or the value
            // comes from the wrong bytes.
            iRet = srcBuf.ReadInt32(ref this.iPlayerGamePerspective);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSPlayerGamePerspective
    #endregion

}; // end of namespace SkyWarProto
