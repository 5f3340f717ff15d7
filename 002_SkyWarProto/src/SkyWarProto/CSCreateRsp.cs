/*
 * Carries a 16-bit result and a name back from a create request, encoded as nResult then szName
 * through DrWriteBuf and DrReadBuf. The byte-array overloads wrap a raw buffer, call the buffer
 * overloads and return the consumed byte count in usedSize. Each step returns the first error code
 * the buffer reports.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSCreateRsp : ProtoBase
    {
        public short nResult;
        public string szName = string.Empty;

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
            // 0 or any value above 1 becomes 1, so cutVer is 1 from here on.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // nResult goes first as a 16-bit value and unpack reads it first with ReadInt16, so
            // the layout depends on this pairing staying the same.
            no_error = dstBuf.WriteInt16(this.nResult);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = dstBuf.WriteString(this.szName, 0x20);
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
            no_error = srcBuf.ReadInt16(ref this.nResult);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // The name limit 0x20 matches the one used when packing.
            no_error = srcBuf.ReadString(ref this.szName, 0x20);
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
