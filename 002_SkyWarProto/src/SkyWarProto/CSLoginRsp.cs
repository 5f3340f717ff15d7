/*
 * Carries a login result back to the client: a 16-bit result code, a name, a uid, map level, two
 * money amounts, the server time and a login day count. pack and unpack write and read these in
 * one fixed order through DrWriteBuf and DrReadBuf, and return the first error the buffer reports.
 * The byte-array overloads wrap a raw buffer and return the consumed byte count in usedSize.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSLoginRsp : ProtoBase
    {
        public short nResult;
        public string szName = string.Empty;
        public uint uiUid;
        public int iMapLevel;
        public int iMoneyGold;
        public int iMoneyDiamond;
        public uint uiCurServerTime;
        public int iLoginDayCount;

        /// <summary>
        /// Returns DR_NO_ERROR and leaves every field at its initializer value.
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType no_error = DrError.ErrorType.DR_NO_ERROR;
            return no_error;
        }

        /// <summary>
        /// usedSize is set even when pack returns an error, and then counts only the fields written
        /// before the failure.
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType type = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return type;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType no_error = DrError.ErrorType.DR_NO_ERROR;
            // 0 or any value above 1 is clamped to 1, so cutVer is always 1 below.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // The order is nResult, szName, uiUid, iMapLevel, iMoneyGold, iMoneyDiamond,
            // uiCurServerTime, iLoginDayCount; unpack follows the same sequence and the same
            // methods, so a change in one must be copied to the other.
            no_error = dstBuf.WriteInt16(this.nResult);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // The name uses the limit 0x20, the same value used for szName in the create messages
            // and in unpack below.
            no_error = dstBuf.WriteString(this.szName, 0x20);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // uiUid and uiCurServerTime go through the unsigned 32-bit writer, and unpack reads
            // them back with ReadUInt32; the other int fields use the signed pair.
            no_error = dstBuf.WriteUInt32(this.uiUid);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iMapLevel);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iMoneyGold);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iMoneyDiamond);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteUInt32(this.uiCurServerTime);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iLoginDayCount);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            return no_error;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType type = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return type;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType no_error = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // Each read overwrites its field in place, so a failure partway leaves the fields
            // before it updated and the rest unchanged.
            no_error = srcBuf.ReadInt16(ref this.nResult);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadString(ref this.szName, 0x20);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadUInt32(ref this.uiUid);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadInt32(ref this.iMapLevel);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadInt32(ref this.iMoneyGold);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadInt32(ref this.iMoneyDiamond);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // The server time is read into an unsigned field to match the WriteUInt32 used when
            // packing.
            no_error = srcBuf.ReadUInt32(ref this.uiCurServerTime);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadInt32(ref this.iLoginDayCount);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            return no_error;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1
        }
    }
}
