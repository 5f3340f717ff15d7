/*
 * Wraps one BuildingMakeInfoMgr as a message of its own, handing all encoding to that object's
 * pack and unpack. The byte-array overloads put a DrWriteBuf or DrReadBuf over the supplied buffer
 * and store the byte count used in usedSize.
 */
namespace SkyWarProto
{
    using System;

    [Serializable]
    public class CSLoginBuildingMakeInfoMgrRsp : ProtoBase
    {
        public BuildingMakeInfoMgr stBuildingMakeInfoMgr = new BuildingMakeInfoMgr();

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
            // A cutVer of 0 or above 1 becomes 1, and the nested object receives that value.
            if ((cutVer == 0) || ((int) 1 < cutVer))
            {
                cutVer = 1;
            }
            // Only the nested manager is written, so this message's size is exactly that object's
            // encoded size.
            no_error = this.stBuildingMakeInfoMgr.pack(dstBuf, cutVer);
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
            // Reads into the stBuildingMakeInfoMgr created by the field initializer; any error it
            // returns is passed straight back.
            no_error = this.stBuildingMakeInfoMgr.unpack(srcBuf, cutVer);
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
