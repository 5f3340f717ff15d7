/*
 * Sends two managers together, stHeroMgr followed by stHeroEquipMgr, and each encodes itself. The
 * byte-array overloads wrap the caller's buffer in a DrWriteBuf or DrReadBuf and return the
 * consumed size in usedSize. Because no length or separator sits between the two parts, decoding
 * depends on each nested unpack consuming exactly the bytes its pack wrote.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSLoginHeroMgrRsp : ProtoBase
    {
        public HeroMgr stHeroMgr = new HeroMgr();
        public HeroEquipMgr stHeroEquipMgr = new HeroEquipMgr();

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
            // A cutVer of 0 or above 1 becomes 1, and both nested objects receive the same clamped
            // value.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // stHeroMgr must come first here and in unpack; swapping only one side would make each
            // part parse the other's bytes.
            no_error = this.stHeroMgr.pack(dstBuf, cutVer);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = this.stHeroEquipMgr.pack(dstBuf, cutVer);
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
            // If this read fails, stHeroEquipMgr is left untouched and the error is returned at
            // once.
            no_error = this.stHeroMgr.unpack(srcBuf, cutVer);
            if (no_error != DrError.ErrorType.DR_NO_ERROR)
            {
                return no_error;
            }
            no_error = this.stHeroEquipMgr.unpack(srcBuf, cutVer);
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
