/*
 * Carries a production-screen update made of a building make-info manager, an equipment make-info
 * manager, and a counted list of 32-bit update signs. pack writes the two managers first, by
 * calling their own pack with the clamped cutVer, then the count iUpdateSignRef, then that many
 * list entries. unpack reads the same sequence back and rebuilds the list. The byte-array
 * overloads wrap the caller's array in a DrWriteBuf or DrReadBuf and report the used size through
 * usedSize.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    ///打开生产界面时更新界面
    /// </summary>
    [Serializable]
    public class CSUpDataBuildingRsp : ProtoBase
    {
        /// <summary>
        /// Count of list entries on the wire. It is serialised after both managers even though it
        /// is declared first, and pack relies on it rather than on aiUpdateSign.Count.
        /// </summary>
        public int iUpdateSignRef = 0;	//reference
        public BuildingMakeInfoMgr stBuildingMakeInfoMgr = new BuildingMakeInfoMgr();	//建筑生产信息管理器
        public EquipMakeInfoMgr stEquipMakeInfoMgr = new EquipMakeInfoMgr();	//装具生产信息管理器
        public List<Int32> aiUpdateSign = new List<Int32>();	//更新标记

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSUpDataBuildingRsp()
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
            // The clamped cutVer here is passed on to both managers' pack calls as well as
            // governing this class.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            RetCode_ = stBuildingMakeInfoMgr.pack(dstBuf, cutVer);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = stEquipMakeInfoMgr.pack(dstBuf, cutVer);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = dstBuf.WriteInt32(iUpdateSignRef);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // iUpdateSignRef must not exceed aiUpdateSign.Count, because the list indexer throws
            // once i reaches Count; a zero or negative count writes no entries. Example: a count
            // of 3 with signs 7, 8, 9 emits 3, 7, 8, 9 after the managers.
            for (int i = 0; i < iUpdateSignRef; i++)
            {
                RetCode_ = dstBuf.WriteInt32(aiUpdateSign[i]);
                if (RetCode_ != 0)
                {
                    return RetCode_;
                }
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
            // The managers are read before the count, matching the order pack uses.
            RetCode_ = stBuildingMakeInfoMgr.unpack(srcBuf, cutVer);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            RetCode_ = stEquipMakeInfoMgr.unpack(srcBuf, cutVer);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // The count must be read before the loop; a negative value read from the stream leaves
            // the list empty.
            RetCode_ = srcBuf.ReadInt32(ref iUpdateSignRef);
            if (RetCode_ != 0)
            {
                return RetCode_;
            }
            // Clearing first makes unpack replace, rather than append to, entries left from any
            // earlier use of the instance.
            aiUpdateSign.Clear();
            for (int i = 0; i < iUpdateSignRef; i++)
            {
                // A placeholder is added so that index i exists before the read result is assigned
                // to it.
                aiUpdateSign.Add(0);
                Int32 sAiUpdateSigni_ = 0;
                RetCode_ = srcBuf.ReadInt32(ref sAiUpdateSigni_);
                aiUpdateSign[i] = (Int32)sAiUpdateSigni_;
                // The entry is stored before the error check, so after a failed read at index i
                // the list already holds i + 1 entries while iUpdateSignRef still holds the full
                // count.
                if (RetCode_ != 0)
                {
                    return RetCode_;
                }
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
