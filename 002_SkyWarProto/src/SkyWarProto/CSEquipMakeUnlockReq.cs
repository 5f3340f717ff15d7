using System;

namespace SkyWarProto
{
    /// <summary>
    ///请求装具生产压速
    /// </summary>
    [Serializable]
    public class CSEquipMakeUnlockReq : ProtoBase
    {
        /// <summary>
        /// Wire order is iUidBuilding, then ioldlevel. Changing the order in only one of pack or
        /// unpack would swap the two values on the receiving side.
        /// </summary>
        public Int32 iUidBuilding = 0;	//建筑唯一id
        public Int32 ioldlevel = 0;	//等级-1

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSEquipMakeUnlockReq()
        {

        }

        /// <summary>
        /// construct
        /// </summary>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType RetCode_ = (int)DrError.ErrorType.DR_NO_ERROR;
            return RetCode_;
        }


        /// <summary>
        /// DR Struct pack
        /// </summary>
        /// <param name="buffer">to be packed buffer</param>
        /// <param name="size">buffer size</param>
        /// <param name="usedSize">used byte size</param>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf_ = new DrWriteBuf(buffer, (Int32)size);
            DrError.ErrorType packRet_ = pack(dstBuf_, (uint)cutVer);
            // usedSize is set whether or not pack succeeded. It then covers only the fields
            // written before the error.
            usedSize = (Int32)dstBuf_.GetUsedSize();
            return packRet_;
        }

        /// <summary>
        /// DR Struct pack
        /// </summary>
        /// <param name="dstBuf">to be packed buffer</param>
        /// <param name="cutVer">cut version</param>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType RetCode_ = (int)DrError.ErrorType.DR_NO_ERROR;
            // cutVer of 0 or above CURRVERSION is clamped to CURRVERSION. Neither field depends on
            // it, so both are always written.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = dstBuf.WriteInt32(iUidBuilding);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // Reached only after the building id was written. The first non-zero code ends packing
            // at once.
            RetCode_ = dstBuf.WriteInt32(ioldlevel);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            return RetCode_;
        }

        /// <summary>
        /// DR Struct unpack
        /// </summary>
        /// <param name="buffer">to be unpacked buffer</param>
        /// <param name="size">buffer size</param>
        /// <param name="usedSize">used byte size</param>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf_ = new DrReadBuf(buffer, (Int32)size);
            DrError.ErrorType unpackRet_ = unpack(srcBuf_, (uint)cutVer);
            usedSize = (Int32)srcBuf_.GetUsedSize();
            return unpackRet_;
        }

        /// <summary>
        /// DR Struct unpack
        /// </summary>
        /// <param name="srcBuf">to be unpacked buffer</param>
        /// <param name="cutVer">cut version</param>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType RetCode_ = (int)DrError.ErrorType.DR_NO_ERROR;
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = srcBuf.ReadInt32(ref iUidBuilding);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // If this read fails, iUidBuilding has already been replaced from the buffer and
            // ioldlevel keeps its old value.
            RetCode_ = srcBuf.ReadInt32(ref ioldlevel);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            return RetCode_;
        }

        /// <summary>
        /// version
        /// </summary>
        enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1
        };
    }
}
