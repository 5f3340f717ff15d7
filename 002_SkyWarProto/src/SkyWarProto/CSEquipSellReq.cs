using System;

namespace SkyWarProto
{
    /// <summary>
    ///请求装具出售
    /// </summary>
    [Serializable]
    public class CSEquipSellReq : ProtoBase
    {
        /// <summary>
        /// Request to sell equipment. The whole body is the nested GoodInfo, so its pack and unpack
        /// define the layout.
        /// </summary>
        public GoodInfo stGood = new GoodInfo();	//装具道具

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSEquipSellReq()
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
            // usedSize is set whether or not pack succeeded. On failure it counts only what
            // GoodInfo wrote.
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
            // cutVer of 0 or above CURRVERSION is clamped to CURRVERSION before GoodInfo receives
            // it.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = stGood.pack(dstBuf, cutVer);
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
            // Any error from GoodInfo is returned unchanged.
            RetCode_ = stGood.unpack(srcBuf, cutVer);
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
