/*
 * Carries the outcome of collecting a building's produced resource: three signed 32-bit fields
 * followed by one unsigned 32-bit field, serialised in declaration order. The byte-array pack and
 * unpack wrap the caller's array in a DrWriteBuf or DrReadBuf, call the buffer-based overload, and
 * then copy the buffer's used size into usedSize. The buffer-based overloads stop at the first
 * nonzero return from a write or read.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    ///响应领取指定建筑的合成道具
    /// </summary>
    [Serializable]
    public class CSResourceGetRsp : ProtoBase
    {
        /// <summary>
        /// Declaration order is the wire order for all four fields.
        /// </summary>
        public Int32 iUidBuilding = 0;	//建筑唯一id
        public Int32 iResType = 0;	//资源类型
        public Int32 iResCount = 0;	//资源
        /// <summary>
        /// This is the only unsigned field in the message; it goes through WriteUInt32 and
        /// ReadUInt32, so both ends must treat it as UInt32 rather than Int32.
        /// </summary>
        public UInt32 uiTimeMakeStart = 0;	//生成时间

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSResourceGetRsp()
        {

        }

        /// <summary>
        /// construct
        /// </summary>
        /// <returns>DR_ERROR</returns>
        public DrError.ErrorType construct()
        {
            // DR_NO_ERROR converts implicitly to this local only because it is the constant zero;
            // no field is reset.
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
            // cutVer is forwarded unchanged; clamping happens in the overload below.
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
            // With CURRVERSION equal to 1, a cutVer of 0 or 2 becomes 1, and a cutVer of 1 is left
            // as it is.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = dstBuf.WriteInt32(iUidBuilding);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iResType);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iResCount);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // The last field uses the unsigned writer; changing either side to the signed call
            // breaks agreement with unpack.
            RetCode_ = dstBuf.WriteUInt32(uiTimeMakeStart);
            if (RetCode_ != 0)
            {
                // Returning here means iUidBuilding, iResType and iResCount have already been
                // written but the time has not.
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
            // The read order must match pack: building uid, resource type, resource count, then
            // start time.
            RetCode_ = srcBuf.ReadInt32(ref iUidBuilding);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iResType);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = srcBuf.ReadInt32(ref iResCount);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // If this read fails, the three earlier fields already hold the stream's values.
            RetCode_ = srcBuf.ReadUInt32(ref uiTimeMakeStart);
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
