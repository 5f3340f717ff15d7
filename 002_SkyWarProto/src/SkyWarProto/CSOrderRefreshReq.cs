/*
 * Carries a single signed 32-bit value, iOrderID, which pack writes to the buffer and unpack reads
 * from it, returning the buffer's DrError code.
 */
using System;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSOrderRefreshReq : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public int iOrderID;

        public CSOrderRefreshReq()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Builds a DrWriteBuf over buffer with the given size, packs into it, and hands back the
        /// bytes used through usedSize even when packing fails.
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType err = pack(dstBuf, cutVer);

            usedSize = dstBuf.GetUsedSize();

            return err;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            // This class has no nested objects, so the clamped cutVer (0 or anything above 1
            // becomes 1) does not change what is written.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteInt32(iOrderID);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType err = unpack(srcBuf, cutVer);

            usedSize = srcBuf.GetUsedSize();

            return err;
        }

        /// <summary>
        /// Mirrors pack by reading back the one Int32 field that pack writes, and returns the
        /// read's error code as is.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = srcBuf.ReadInt32(ref iOrderID);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }

}
