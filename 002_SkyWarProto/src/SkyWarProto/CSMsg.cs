/*
 * Frames a message as a header followed by a body, where the header's unMsgID decides which body
 * variant is encoded or decoded. pack writes stHead and then asks stBody to pack the variant for
 * that ID, and unpack reads stHead first so the ID is known before the body is parsed. The
 * byte-array overloads wrap a raw buffer and report the consumed bytes in usedSize.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSMsg : ProtoBase
    {
        public CSMsgHead stHead = new CSMsgHead();
        public CSMsgBody stBody = new CSMsgBody();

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
            // A cutVer of 0 or above 1 becomes 1, and both head and body receive that value.
            DrError.ErrorType no_error = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // The header has to go first, because the body's layout is chosen by the ID it
            // carries.
            no_error = this.stHead.pack(dstBuf, cutVer);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // The caller must set stHead.unMsgID to match the body content before packing, since
            // this ID alone selects what stBody writes.
            no_error = this.stBody.pack((int) this.stHead.unMsgID, dstBuf, cutVer);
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
            // If the header fails to decode, the body is not touched, because its variant cannot
            // be chosen without unMsgID.
            no_error = this.stHead.unpack(srcBuf, cutVer);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            // The ID just read from the header picks the body variant, so a wrong ID makes the
            // body read the bytes with the wrong layout.
            no_error = this.stBody.unpack((int) this.stHead.unMsgID, srcBuf, cutVer);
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
