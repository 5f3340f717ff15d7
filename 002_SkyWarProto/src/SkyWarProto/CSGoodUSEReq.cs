/*
 * Carries an item-use request as four signed 32-bit fields and converts it to and from a byte
 * stream. The byte-array pack and unpack overloads each wrap the caller's array in a DrWriteBuf or
 * DrReadBuf and delegate to the buffer-based overload. That overload writes or reads the fields in
 * a fixed order and stops at the first nonzero error code. Both sides must use the same order,
 * since only position identifies a field on the wire.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    ///请求物品的使用请求
    /// </summary>
    [Serializable]
    public class CSGoodUSEReq : ProtoBase
    {
        /// <summary>
        /// Declaration order here matches the wire order used by pack and unpack: item uid, use
        /// count, target type, target uid.
        /// </summary>
        public Int32 iUidGood = 0;	//使用的物品的唯一ID
        public Int32 iUseCount = 0;	//使用的物品数量
        public Int32 iObjectType = 0;	//Target类型
        public Int32 iUidObject = 0;	//Target唯一ID

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSGoodUSEReq()
        {

        }

        /// <summary>
        /// construct
        /// </summary>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType construct()
        {
            // Returns DR_NO_ERROR without touching any field, so calling it does not reset an
            // instance for reuse. The assignment compiles only because DR_NO_ERROR is the constant
            // zero, which is also why later checks compare against 0.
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
            // usedSize is assigned after the inner pack returns, so it is set on the failure path
            // as well as on success.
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
            // A cutVer of 0, or any value above CURRVERSION, is clamped to CURRVERSION; with
            // CURRVERSION at 1, both 0 and 5 become 1.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = dstBuf.WriteInt32(iUidGood);
            if (RetCode_ != 0)
            {
                // Returning here means iUidGood has already been written but none of the later
                // fields have.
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
            // Fields are read in exactly the order pack writes them; swapping any two reads would
            // silently misassign values of the same type.
            RetCode_ = srcBuf.ReadInt32(ref iUidGood);
            if (RetCode_ != 0)
            {
                // On failure, fields read before this point hold new values, while later ones keep
                // whatever the instance held before.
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
