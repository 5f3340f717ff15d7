/*
 * Carries the result of an item use as four signed 32-bit fields. It has the same layout as the
 * request, but the first slot holds the item's configuration id instead of its unique id. The
 * byte-array overloads of pack and unpack wrap the array in a DrWriteBuf or DrReadBuf, call the
 * buffer-based overload, and report the buffer's used size through usedSize. The buffer-based
 * overloads walk the fields in declaration order and return the first nonzero code.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    ///物品的使用响应
    /// </summary>
    [Serializable]
    public class CSGoodUSERsp : ProtoBase
    {
        /// <summary>
        /// Wire position follows declaration order, so this config id always occupies the first
        /// slot.
        /// </summary>
        public Int32 iCfgGood = 0;	//使用的物品的配置ID
        public Int32 iUseCount = 0;	//使用的物品数量
        public Int32 iObjectType = 0;	//Target类型
        public Int32 iUidObject = 0;	//Target唯一ID

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSGoodUSERsp()
        {

        }

        /// <summary>
        /// construct
        /// </summary>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType construct()
        {
            // Nothing is initialised here; the method only yields the zero error code DR_NO_ERROR.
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
            // The caller's array and size define the writable region; size is passed through
            // unchanged to DrWriteBuf.
            DrWriteBuf dstBuf_ = new DrWriteBuf(buffer, (Int32)size);
            DrError.ErrorType packRet_ = pack(dstBuf_, (uint)cutVer);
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
            // Clamping: 0, or any version above CURRVERSION, collapses to CURRVERSION, so a cutVer
            // of 3 packs as version 1.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Each write's code is checked before the next write, so the first failure is what the
            // caller sees.
            RetCode_ = dstBuf.WriteInt32(iCfgGood);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iUseCount);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iObjectType);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iUidObject);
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
            // As in the pack wrapper, usedSize is assigned whether or not unpack succeeded.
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
            // Reads mirror pack's order exactly; adding a field requires inserting it at the same
            // position in both methods.
            RetCode_ = srcBuf.ReadInt32(ref iCfgGood);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iUseCount);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iObjectType);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iUidObject);
            if (RetCode_ != 0)
            {
                // An early return here leaves iCfgGood, iUseCount and iObjectType already
                // overwritten from the stream.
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
