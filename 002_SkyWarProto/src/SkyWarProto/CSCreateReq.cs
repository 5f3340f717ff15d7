/*
 * Holds a create request made of a name, three 32-bit integers and a token, and turns it into
 * bytes and back through DrWriteBuf and DrReadBuf. The byte-array overloads wrap the caller's
 * buffer, hand off to the buffer overloads, then report the bytes consumed in usedSize. pack and
 * unpack visit the fields in one fixed order and stop at the first non-success code the buffer
 * returns.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSCreateReq : ProtoBase
    {
        public string szName = string.Empty;
        public int iVersion;
        public int iType;
        public int iOpenIDIndex;
        public string szToken = string.Empty;

        /// <summary>
        /// Does no work and always reports DR_NO_ERROR; the field defaults come from the
        /// initializers above.
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType no_error = DrError.ErrorType.DR_NO_ERROR;
            return no_error;
        }

        /// <summary>
        /// usedSize is read from the buffer even when packing fails, so on error it counts only the
        /// bytes written before the failing field.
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
            // A cutVer of 0 or anything above 1 becomes 1, so after this check it is always 1; for
            // example, cutVer 5 turns into 1.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // The wire order is szName, iVersion, iType, iOpenIDIndex, szToken, and unpack reads
            // in exactly this order, so a change here must be made there too. The limits 0x20 and
            // 0x400 passed here are also passed to ReadString.
            no_error = dstBuf.WriteString(this.szName, 0x20);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteInt32(this.iVersion);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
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
            no_error = dstBuf.WriteString(this.szToken, 0x400);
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
            // If a read fails partway, the fields read before it hold new values and the later
            // fields keep what they held before.
            no_error = srcBuf.ReadString(ref this.szName, 0x20);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = srcBuf.ReadInt32(ref this.iVersion);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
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
            return no_error;
        }

        /// <summary>
        /// Both members are 1, the only value cutVer can have after the clamp in pack and unpack.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1
        }
    }
}
