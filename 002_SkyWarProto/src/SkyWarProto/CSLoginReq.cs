/*
 * Holds a login request made of a type, an index, a token, an open ID string and a version, and
 * encodes it through DrWriteBuf and DrReadBuf. The byte-array overloads wrap a raw buffer, call
 * the buffer overloads and report the consumed bytes in usedSize. The wire order is set by the
 * statement order in pack and unpack, not by the order the fields are declared in.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSLoginReq : ProtoBase
    {
        public int iVersion;
        public int iType;
        public string szToken = string.Empty;
        public int iOpenIDIndex;
        public string szOpenID = string.Empty;

        /// <summary>
        /// Always returns DR_NO_ERROR without changing any field.
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType no_error = DrError.ErrorType.DR_NO_ERROR;
            return no_error;
        }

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
            // cutVer becomes 1 when it is 0 or above 1; for example, 3 turns into 1.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // The wire order is iType, iOpenIDIndex, szToken, szOpenID, iVersion, so iVersion goes
            // last even though it is declared first; unpack must read in this same order.
            no_error = dstBuf.WriteInt32(this.iType);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iOpenIDIndex);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // Both strings use the limit 0x400, and the same limits are passed to ReadString in
            // unpack.
            no_error = dstBuf.WriteString(this.szToken, 0x400);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteString(this.szOpenID, 0x400);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iVersion);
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
            // Reads start with iType to mirror pack; reading iVersion first, as the declarations
            // might suggest, would misplace every field.
            no_error = srcBuf.ReadInt32(ref this.iType);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadInt32(ref this.iOpenIDIndex);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadString(ref this.szToken, 0x400);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadString(ref this.szOpenID, 0x400);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // iVersion is read only after both strings, so it is set only when every earlier read
            // has succeeded.
            no_error = srcBuf.ReadInt32(ref this.iVersion);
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
