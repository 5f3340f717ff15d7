using System;

namespace SkyWarProto
{
    /// <summary>
    ///响应装具生产压速
    /// </summary>
    [Serializable]
    public class CSEquipMakeUnlockRsp : ProtoBase
    {
        /// <summary>
        /// Wire order is iIsSuccess, iUidBuilding, iNewlevel. iIsSuccess travels as a plain Int32,
        /// not a bool.
        /// </summary>
        public Int32 iIsSuccess = 0;	//是否成功
        public Int32 iUidBuilding = 0;	//装具解锁后的建筑唯一id
        public Int32 iNewlevel = 0;	//装具解锁后等级

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSEquipMakeUnlockRsp()
        {

        }

        /// <summary>
        /// construct
        /// </summary>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType construct()
        {
            // construct does no work and always returns DR_NO_ERROR.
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
            // usedSize is assigned even on failure. It then counts only the fields written before
            // the error.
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
            // cutVer of 0 or above CURRVERSION becomes CURRVERSION. None of the three fields is
            // gated on it, so all are always written.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = dstBuf.WriteInt32(iIsSuccess);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iUidBuilding);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iNewlevel);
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
            // Fields are read straight into this object. A failure part way leaves the earlier
            // fields replaced and the later ones holding their previous values.
            RetCode_ = srcBuf.ReadInt32(ref iIsSuccess);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iUidBuilding);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iNewlevel);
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
