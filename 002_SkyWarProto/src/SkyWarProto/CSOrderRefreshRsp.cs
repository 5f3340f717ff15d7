/*
 * Serializes a refresh response as one nested OrderUnit followed by a 32-bit unsigned value. The
 * OrderUnit packs and unpacks itself into the same buffer, so its encoded length decides where
 * uiNextRefreshTime sits in the stream. Both directions stop at the first failing step and return
 * its code.
 */
using System;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSOrderRefreshRsp : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        /// <summary>
        /// Initialized at declaration, and unpack fills this same instance in place rather than
        /// creating a new one.
        /// </summary>
        public OrderUnit stOrder = new OrderUnit();
        public uint uiNextRefreshTime;

        public CSOrderRefreshRsp()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Wraps buffer and size in a DrWriteBuf, runs the stream pack, and always reports usedSize
        /// from that buffer, including after an error.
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

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // The order is written first, and if it fails, uiNextRefreshTime is not written at
            // all.
            err = stOrder.pack(dstBuf, cutVer);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uiNextRefreshTime);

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

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // A failure inside the order's unpack returns before uiNextRefreshTime is read, so
            // that field keeps its previous value.
            err = stOrder.unpack(srcBuf, cutVer);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uiNextRefreshTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }

}
