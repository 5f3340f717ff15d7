/*
 * Serializes a submit response as a signed status, an unsigned 32-bit value, and then a nested
 * BackPacketMgr that packs and unpacks itself into the same buffer. Each step's DrError code is
 * checked and the first failure is returned at once, so later fields are neither written nor read.
 */
using System;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSOrderSubmitRsp : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public int iSubmitStatus;
        public uint uiNextSubmitTime;
        /// <summary>
        /// Created at declaration. unpack fills this instance in place, so a reused response object
        /// keeps the same BackPacketMgr reference.
        /// </summary>
        public BackPacketMgr stOrderList = new BackPacketMgr();

        public CSOrderSubmitRsp()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Builds a DrWriteBuf over buffer and size, runs the stream pack, and reports usedSize
        /// from the buffer whether or not an error occurred.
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

            // A cutVer of 0, or anything above 1, becomes 1 and is then passed into
            // BackPacketMgr's pack.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteInt32(iSubmitStatus);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uiNextSubmitTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // The nested object goes last, so whatever it writes follows the two fixed 32-bit
            // fields.
            err = stOrderList.pack(dstBuf, cutVer);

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

            err = srcBuf.ReadInt32(ref iSubmitStatus);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uiNextSubmitTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // The two scalars are read first, and a failure in either returns before the nested
            // unpack runs.
            err = stOrderList.unpack(srcBuf, cutVer);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }

}
