/*
 * Encodes a submit request as two signed 32-bit integers, iSubmitType then iOrderID, and decodes
 * them in that same order. Changing the order on only one side would read each value into the
 * other field.
 */
using System;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSOrderSubmitReq : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        /// <summary>
        /// Goes on the wire before iOrderID, and pack and unpack must keep this order.
        /// </summary>
        public int iSubmitType;
        public int iOrderID;

        public CSOrderSubmitReq()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Wraps the array in a DrWriteBuf of the given size, delegates to the stream pack, and
        /// sets usedSize from the buffer even when an error is returned.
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

            // A cutVer of 0, or anything above CURRVERSION (1), becomes 1. No field in this class
            // depends on it.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteInt32(iSubmitType);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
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
        /// Reads iSubmitType and then iOrderID. If the first read fails, the second is not
        /// attempted and iOrderID is left untouched.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = srcBuf.ReadInt32(ref iSubmitType);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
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
