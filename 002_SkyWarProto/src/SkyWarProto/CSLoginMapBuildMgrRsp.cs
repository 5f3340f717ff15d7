/*
 * Wraps one MapBuildingMgr for transfer, and the encoding is done by that object's own pack and
 * unpack. The byte-array overloads place a DrWriteBuf or DrReadBuf over the caller's buffer and
 * return the consumed byte count in usedSize.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSLoginMapBuildMgrRsp : ProtoBase
    {
        public MapBuildingMgr stMapBuildingMgr = new MapBuildingMgr();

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
            // 0 or anything above 1 is turned into 1, and that value is what the nested manager
            // receives.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // The message is the nested manager's encoding alone, with no header or length added.
            no_error = this.stMapBuildingMgr.pack(dstBuf, cutVer);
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
            // Fills the instance created by the field initializer and passes any error straight
            // back.
            no_error = this.stMapBuildingMgr.unpack(srcBuf, cutVer);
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
