/*
 * Defines battle and map records that serialize to a byte stream. Each record's pack method writes
 * its fields in a fixed order through DrWriteBuf, and its unpack method reads them back in the
 * same order through DrReadBuf. Every single write or read returns a DrError code, and the first
 * code other than DR_NO_ERROR stops the method and is returned unchanged. Lists travel as a count
 * field followed by that many elements. Nested records such as HeroInfoEx, Position, NPCInfo and
 * BuffInfo write into the same cursor as their parent. Each record clamps cutVer once and passes
 * the clamped value to each nested record it packs or unpacks.
 */
#pragma warning disable 1591, 0612
using System;
using System.Collections.Generic;


namespace SkyWarProto
{
    //NPC信息
    [Serializable]
    public class NPCInfo : ProtoBase
    {
        //NPC唯一ID
        public int iUidNPC;
        //配置ID
        public int icfgID;
        //等级
        public int ilevel;
        //起始等级
        public int istartLevel;
        //装备列表
        public System.Collections.Generic.List<int> aiequipList = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Number of aiequipList entries that go on the wire. Pack indexes the list by this value,
        /// so it must not exceed aiequipList.Count. Unpack overwrites it with the count read from
        /// the stream.
        /// </summary>
        public int iequipListRef;
        //战斗英雄附加属性信息
        public HeroInfoEx stheroInfoEx = new HeroInfoEx();
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Both values are 1. Only CURRVERSION is read, as the ceiling that cutVer is clamped
            /// to in pack and unpack.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public NPCInfo()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // No field is touched here; the method always returns success.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Wraps the caller's array in a write cursor bounded by size. The stream overload
            // below does all the field work.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            // usedSize is assigned from the cursor after the call, whatever code came back, so a
            // failed pack still overwrites the caller's value.
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        /// <summary>
        /// Writes into an existing cursor, so a parent record such as NPCTroopProInfo can append
        /// this NPC directly after its own data.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                // Reached when cutVer is 0 or above CURRVERSION. For example, 0 becomes 1, 5
                // becomes 1, and 1 is left as it is. The clamped value is later handed to
                // stheroInfoEx.
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // The four scalar ints go out in declaration order. Unpack must read them in exactly
            // this sequence, because nothing in the stream labels which field a value belongs to.
            eErrorCode = dstBuf.WriteInt32(iUidNPC);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ilevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(istartLevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The count is written before the elements, so the reader knows how many ints to
            // consume before the hero record starts.
            eErrorCode = dstBuf.WriteInt32(iequipListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Only the first iequipListRef entries are written, and any extra list entries are
            // left out. If the count is larger than the list, the List indexer throws instead of
            // returning an error code.
            for (int i = 0; i < iequipListRef; ++i)
            {
                eErrorCode = dstBuf.WriteInt32(aiequipList[i]);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The nested hero record follows the equipment list in the same cursor and gets the
            // already-clamped version.
            eErrorCode = stheroInfoEx.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Wraps the caller's array in a read cursor bounded by size and delegates to the
            // stream overload.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            // As in pack, usedSize is set after the call regardless of the returned code.
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Fields are overwritten in place as they are read. If a read fails partway, earlier
            // fields already hold new values and later ones keep their old values.
            eErrorCode = srcBuf.ReadInt32(ref iUidNPC);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ilevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref istartLevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The count read here drives the loop below. A zero or negative count runs no
            // iterations and leaves the list empty, while the field keeps the value that was read.
            eErrorCode = srcBuf.ReadInt32(ref iequipListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Clearing first discards entries from any earlier unpack, so the list reflects only
            // this stream.
            aiequipList.Clear();
            for (int i = 0; i < iequipListRef; ++i)
            {
                // A slot is appended before the read so that index i exists. The local is stored
                // into it before the error check, so a failed read still leaves that slot in the
                // list.
                aiequipList.Add(0);
                int iValue = 0;
                eErrorCode = srcBuf.ReadInt32(ref iValue);
                aiequipList[i] = iValue;
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The nested hero record is read from the same cursor position where pack placed it,
            // right after the equipment ints.
            eErrorCode = stheroInfoEx.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }
        #endregion
    }
    //NPC部队信息
    [Serializable]
    public class NPCTroopProInfo : ProtoBase
    {
        //部队数量
        public int inpcInfoRef;
        //部队信息
        public System.Collections.Generic.List<NPCInfo> astnpcInfo = new System.Collections.Generic.List<NPCInfo>();
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is used, as the clamp ceiling for cutVer.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public NPCTroopProInfo()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // No setup; always returns success.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Builds a bounded write cursor over the array; usedSize is filled in whether or not
            // packing succeeds.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // The troop count goes out first and bounds the loop, so it must not exceed
            // astnpcInfo.Count.
            eErrorCode = dstBuf.WriteInt32(inpcInfoRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            for (int i = 0; i < inpcInfoRef; ++i)
            {
                // Each NPCInfo appends its full layout, so the stream holds the count followed by
                // that many back-to-back NPC records. For example, a count of 2 gives 2, then NPC
                // A's fields, equipment and hero record, then NPC B's.
                eErrorCode = astnpcInfo[i].pack(dstBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // Reached only when the count and every NPC packed without error.
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Same wrapper pattern as the pack side, using a read cursor.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // The count read here decides how many NPC records are decoded next.
            eErrorCode = srcBuf.ReadInt32(ref inpcInfoRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Existing NPCInfo objects are dropped rather than reused. Each slot gets a fresh
            // instance before it unpacks.
            astnpcInfo.Clear();
            for (int i = 0; i < inpcInfoRef; ++i)
            {
                astnpcInfo.Add(new NPCInfo());
                // If an NPC fails, it and all earlier NPCs stay in the list. inpcInfoRef still
                // holds the count read from the stream, not the number decoded successfully.
                eErrorCode = astnpcInfo[i].unpack(srcBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }
        #endregion
    }

    //坐标
    [Serializable]
    public class Position : ProtoBase
    {
        //X坐标
        public int ix;
        //Y坐标
        public int iy;
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is read, as the clamp ceiling.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public Position()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // Does nothing beyond returning success.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Bounded write cursor over the array; usedSize reports the cursor's used size after
            // the attempt.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Two ints, x then y, and nothing else. BatHero and BatHeroSnapshoot embed this layout
            // at fixed points in their own streams.
            eErrorCode = dstBuf.WriteInt32(ix);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iy);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Success is returned only after both coordinates have been written.
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Read-side wrapper matching the pack wrapper above.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Read back in the same x-then-y order pack uses. Swapping the two here would silently
            // transpose coordinates, since the stream carries no field tags.
            eErrorCode = srcBuf.ReadInt32(ref ix);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iy);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }
        #endregion
    }

    //地图阻挡
    [Serializable]
    public class MapBlockItem : ProtoBase
    {
        //X坐标
        public int ix;
        //Y坐标
        public int iy;
        //所在战斗英雄UID
        public int iuidBatHero;
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is read, as the clamp ceiling.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public MapBlockItem()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // Always reports success without touching any field.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Bounded write cursor; usedSize is assigned after packing finishes or fails.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // The same x/y pair as Position, but written as plain ints rather than through a
            // nested Position, followed by the hero UID for this cell.
            eErrorCode = dstBuf.WriteInt32(ix);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iy);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The hero UID is the third and last int of this record.
            eErrorCode = dstBuf.WriteInt32(iuidBatHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Read-side wrapper over a bounded cursor.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Three ints are read in pack order: x, y, then the hero UID.
            eErrorCode = srcBuf.ReadInt32(ref ix);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iy);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iuidBatHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }
        #endregion
    }

    //buff信息
    [Serializable]
    public class BuffInfo : ProtoBase
    {
        //buff的UID
        public int iuidBuff;
        //buff的配置ID
        public int icfgID;
        //触发来源英雄
        public int ifatherHero;
        //目标英雄
        public int iselfHero;
        //条件列表
        public System.Collections.Generic.List<int> aicondition = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Number of aicondition entries sent on the wire. Pack indexes aicondition by it, so it
        /// must not exceed aicondition.Count.
        /// </summary>
        public int iconditionRef;
        //触发来源英雄(记录DebufF来源)
        public int itriggerHero;
        //是不是正面buff
        public int iisGood;
        //轮数
        public int iround;
        //CD当前执行轮数
        public int icdCur;
        //CD最大执行轮数或次数
        public int icdMax;
        //当前层数
        public int ilayerCount;
        //最大层数
        public int ilayerMax;
        //扩展方式
        public int iextendType;
        //特效参数参数
        public System.Collections.Generic.List<int> aieEffectPar = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Number of aieEffectPar entries sent. It bounds the last loop in pack and is replaced by
        /// the stream value in unpack.
        /// </summary>
        public int ieEffectParRef;
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is read, as the clamp ceiling.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public BuffInfo()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // Always returns success; no field is initialized.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Bounded write cursor; usedSize is set after the call whatever the result.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Wire order differs from declaration order here. itriggerHero, iisGood and iround are
            // written before the condition list, and unpack reads them in that same position, so
            // any new field must be placed identically on both sides.
            eErrorCode = dstBuf.WriteInt32(iuidBuff);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ifatherHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iselfHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // itriggerHero comes fifth in the stream, directly after iselfHero, though it is
            // declared after the condition list.
            eErrorCode = dstBuf.WriteInt32(itriggerHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iisGood);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iround);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The condition count and its elements sit between iround and icdCur. For example, a
            // count of 2 with list {7, 9} puts 2, 7 and 9 in the stream, followed by icdCur.
            eErrorCode = dstBuf.WriteInt32(iconditionRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Only the first iconditionRef conditions are written. A count above the list length
            // makes the indexer throw rather than return a code.
            for (int i = 0; i < iconditionRef; ++i)
            {
                eErrorCode = dstBuf.WriteInt32(aicondition[i]);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The CD and layer fields follow the conditions in declaration order.
            eErrorCode = dstBuf.WriteInt32(icdCur);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(icdMax);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ilayerCount);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ilayerMax);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iextendType);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The effect parameter count and its values close the record. Nothing is written after
            // them.
            eErrorCode = dstBuf.WriteInt32(ieEffectParRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Same rule as the condition loop: the count must not exceed aieEffectPar.Count.
            for (int i = 0; i < ieEffectParRef; ++i)
            {
                eErrorCode = dstBuf.WriteInt32(aieEffectPar[i]);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Read-side wrapper over a bounded cursor.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Reads follow the pack sequence, not declaration order. Fields are overwritten as
            // they are read, so a failure leaves a mix of new and old values.
            eErrorCode = srcBuf.ReadInt32(ref iuidBuff);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ifatherHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iselfHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // itriggerHero is read before the condition list, matching its position in pack.
            eErrorCode = srcBuf.ReadInt32(ref itriggerHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iisGood);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iround);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // This count decides how many condition ints are read next. A negative value yields an
            // empty list but stays stored in iconditionRef.
            eErrorCode = srcBuf.ReadInt32(ref iconditionRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Previous conditions are dropped so the list holds only values from this stream.
            aicondition.Clear();
            for (int i = 0; i < iconditionRef; ++i)
            {
                // The slot is appended before the read, and the value is stored before the error
                // check, so a failed read leaves its slot in place.
                aicondition.Add(0);
                int iValue = 0;
                eErrorCode = srcBuf.ReadInt32(ref iValue);
                aicondition[i] = iValue;
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The CD and layer fields are read only after all the condition ints have been
            // consumed.
            eErrorCode = srcBuf.ReadInt32(ref icdCur);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref icdMax);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ilayerCount);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ilayerMax);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iextendType);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The effect parameter count is the last scalar; its elements end the record.
            eErrorCode = srcBuf.ReadInt32(ref ieEffectParRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Cleared before refilling, so the list matches the stream rather than growing across
            // unpacks.
            aieEffectPar.Clear();
            for (int i = 0; i < ieEffectParRef; ++i)
            {
                // Same append-then-read pattern as the condition loop.
                aieEffectPar.Add(0);
                int iValue = 0;
                eErrorCode = srcBuf.ReadInt32(ref iValue);
                aieEffectPar[i] = iValue;
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }
        #endregion
    }

    //战斗中的英雄
    [Serializable]
    public class BatHero : ProtoBase
    {
        //英雄唯一ID
        public int iuidBatHero;
        //配置ID
        public int icfgID;
        //等级
        public int ilevel;
        //星级
        public int iStarLevel;
        //英雄附加属性信息
        public HeroInfoEx stInfoEx = new HeroInfoEx();
        /// <summary>
        /// Written right after iStarLevel and before the nested stInfoEx record, although it is
        /// declared after stInfoEx.
        /// </summary>
        public int iMaxRecoverHp;
        //主人的唯一UID
        public int imasterUid;
        //行为状态
        public int istate;
        //位置
        public Position stpos = new Position();
        //阵营
        public int icampUid;
        //AI状态
        public int ieAISta;
        //攻击目标列表
        public System.Collections.Generic.List<int> aiselAttackUid = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Number of attack target UIDs sent. It bounds the pack loop over aiselAttackUid and must
        /// not exceed that list's Count.
        /// </summary>
        public int iselAttackUidRef;
        //Buff列表
        public System.Collections.Generic.List<BuffInfo> astbuffList = new System.Collections.Generic.List<BuffInfo>();
        /// <summary>
        /// Number of BuffInfo records sent. Pack indexes astbuffList by it, so it must not exceed
        /// astbuffList.Count.
        /// </summary>
        public int ibuffListRef;
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is read, as the clamp ceiling.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public BatHero()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // Always returns success; no setup is done.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Bounded write cursor; usedSize is set after the attempt either way.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Stream order is uid, cfgID, level, star, iMaxRecoverHp, stInfoEx, master, state,
            // camp, stpos, AI state, target list, buff list. Unpack mirrors exactly this order.
            eErrorCode = dstBuf.WriteInt32(iuidBatHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ilevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iStarLevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iMaxRecoverHp);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The nested hero record is written in the middle of the scalar fields, so its length
            // shifts the offset of every field after it.
            eErrorCode = stInfoEx.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(imasterUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(istate);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // icampUid goes before stpos even though it is declared after it.
            eErrorCode = dstBuf.WriteInt32(icampUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Position adds its two ints here, between the camp and the AI state.
            eErrorCode = stpos.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ieAISta);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // For example, a count of 3 with targets {11, 12, 13} writes 3, 11, 12, 13 before the
            // buff count.
            eErrorCode = dstBuf.WriteInt32(iselAttackUidRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            for (int i = 0; i < iselAttackUidRef; ++i)
            {
                eErrorCode = dstBuf.WriteInt32(aiselAttackUid[i]);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            eErrorCode = dstBuf.WriteInt32(ibuffListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Each BuffInfo writes its complete variable-length layout, including its own
            // condition and effect lists, one after another.
            for (int i = 0; i < ibuffListRef; ++i)
            {
                eErrorCode = astbuffList[i].pack(dstBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Read-side wrapper over a bounded cursor.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // Reads follow the pack order above. A failure partway leaves earlier fields updated
            // and later ones unchanged.
            eErrorCode = srcBuf.ReadInt32(ref iuidBatHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ilevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iStarLevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iMaxRecoverHp);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The nested hero record is read between iMaxRecoverHp and imasterUid, matching pack.
            eErrorCode = stInfoEx.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref imasterUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref istate);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref icampUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Position is read after the camp value, as pack wrote it.
            eErrorCode = stpos.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ieAISta);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The target count controls the next loop. Zero or a negative count leaves
            // aiselAttackUid empty.
            eErrorCode = srcBuf.ReadInt32(ref iselAttackUidRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Old targets are discarded before the stream values are appended.
            aiselAttackUid.Clear();
            for (int i = 0; i < iselAttackUidRef; ++i)
            {
                // The slot is appended first and filled before the error check, so a failing read
                // leaves that slot in the list.
                aiselAttackUid.Add(0);
                int iValue = 0;
                eErrorCode = srcBuf.ReadInt32(ref iValue);
                aiselAttackUid[i] = iValue;
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The buff count is read only after all target UIDs have been consumed.
            eErrorCode = srcBuf.ReadInt32(ref ibuffListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Existing BuffInfo objects are dropped; a new one is created for each slot.
            astbuffList.Clear();
            for (int i = 0; i < ibuffListRef; ++i)
            {
                // The new BuffInfo is added before it unpacks, so a buff that fails to decode
                // stays in the list in a partial state.
                astbuffList.Add(new BuffInfo());
                eErrorCode = astbuffList[i].unpack(srcBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }
        #endregion
    }

    //战斗中的英雄快照
    [Serializable]
    public class BatHeroSnapshoot : ProtoBase
    {
        //英雄唯一ID
        public int iuidBatHero;
        //配置ID
        public int icfgID;
        //等级
        public sbyte clevel;
        //星级
        public sbyte cStarLevel;
        //当前HP
        public int iCurHP;
        //最大HP
        public int iMaxHP;
        //最大可补充HP。注：补了不退HP
        public int iMaxRecoverHp;
        //主人的唯一UID
        public int imasterUid;
        //阵营
        public sbyte ccampUid;
        //位置
        public Position stpos = new Position();
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is read, as the clamp ceiling.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public BatHeroSnapshoot()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // Always returns success without setting anything.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Bounded write cursor; usedSize is assigned after the call regardless of the result.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // A flat record with no lists. Order is uid, cfgID, level, star, current HP, max HP,
            // max recover HP, master UID, camp, then position.
            eErrorCode = dstBuf.WriteInt32(iuidBatHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // clevel and cStarLevel are sbyte and go through WriteInt8, so values copied from
            // BatHero's int level and star must fit in -128..127.
            eErrorCode = dstBuf.WriteInt8(clevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt8(cStarLevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // HP values travel as full ints, unlike the level, star and camp fields.
            eErrorCode = dstBuf.WriteInt32(iCurHP);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iMaxHP);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iMaxRecoverHp);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(imasterUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The camp is also an sbyte here, while BatHero carries it as an int, so a value
            // copied between the two must fit in -128..127.
            eErrorCode = dstBuf.WriteInt8(ccampUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The position closes the record, using the same two-int Position layout as BatHero.
            eErrorCode = stpos.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Read-side wrapper over a bounded cursor.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            eErrorCode = srcBuf.ReadInt32(ref iuidBatHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref icfgID);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // ReadInt8 fills the sbyte directly, matching the WriteInt8 used in pack. Switching
            // either side to a 32-bit call would shift every later field.
            eErrorCode = srcBuf.ReadInt8(ref clevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt8(ref cStarLevel);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iCurHP);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iMaxHP);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iMaxRecoverHp);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref imasterUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The camp byte is read just before the trailing position.
            eErrorCode = srcBuf.ReadInt8(ref ccampUid);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The position is the last value read, so the record ends right after its two ints.
            eErrorCode = stpos.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            return eErrorCode;
        }
        #endregion
    }

    //战斗玩家信息
    [Serializable]
    public class BatPlayer : ProtoBase
    {
        //玩家姓名
        public string szname = string.Empty;
        //是否机器人
        public int ieRobot;
        //玩家UID
        public int iuidRole;
        //军队名称
        public string szclanName = string.Empty;
        //自动战斗状态
        public int ieAuto;
        //战斗中的英雄列表
        public System.Collections.Generic.List<int> aibatHeroList = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Number of aibatHeroList entries sent. It must not exceed aibatHeroList.Count when
        /// packing.
        /// </summary>
        public int ibatHeroListRef;
        //存在的英雄
        public int iexistHero;
        //英雄列表
        public System.Collections.Generic.List<int> aiheroList = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Number of aiheroList entries sent. It bounds the final pack loop and is replaced by the
        /// stream value on unpack.
        /// </summary>
        public int iheroListRef;
        //--------------------------------------------------------
        #region Block Property Method
        private enum VERSION
        {
            /// <summary>
            /// Only CURRVERSION is read, as the clamp ceiling.
            /// </summary>
            BASEVERSION = 1,    //基础版本
            CURRVERSION = 1,    //当前版本
        }

        //现构造函数
        public BatPlayer()
        {
        }

        //初始化
        public DrError.ErrorType construct()
        {
            // Always returns success; no field is prepared.
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;
            return eErrorCode;
        }

        //打包数据,把数据写入缓冲区
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Bounded write cursor; usedSize is set after the call in every case.
            DrWriteBuf cBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType byRet = pack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // The stream starts with ieRobot and iuidRole even though szname is declared first;
            // unpack follows the same order.
            eErrorCode = dstBuf.WriteInt32(ieRobot);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(iuidRole);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Both strings pass 32 as the second argument, and unpack passes the same 32 to
            // ReadString, so a change to one side must be mirrored on the other.
            eErrorCode = dstBuf.WriteString(szname, 32);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteString(szclanName, 32);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = dstBuf.WriteInt32(ieAuto);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // iexistHero is a single int written before both list counts. It is not a count and
            // does not bound any loop.
            eErrorCode = dstBuf.WriteInt32(iexistHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // For example, a battle hero count of 2 with {5, 8} writes 2, 5, 8, and then the
            // general hero list count follows.
            eErrorCode = dstBuf.WriteInt32(ibatHeroListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            for (int i = 0; i < ibatHeroListRef; ++i)
            {
                eErrorCode = dstBuf.WriteInt32(aibatHeroList[i]);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The second list is written after the first one's elements, so the two counts are
            // never adjacent in the stream.
            eErrorCode = dstBuf.WriteInt32(iheroListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            for (int i = 0; i < iheroListRef; ++i)
            {
                eErrorCode = dstBuf.WriteInt32(aiheroList[i]);
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }

        //解包,从流中解出数据
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            // Read-side wrapper over a bounded cursor.
            DrReadBuf cBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType byRet = unpack(cBuf, cutVer);
            usedSize = cBuf.GetUsedSize();
            return byRet;
        }
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eErrorCode = DrError.ErrorType.DR_NO_ERROR;      //memberStruct
            //记录打包时使用的版本号
            if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // The read order matches pack: robot flag, role UID, name, clan name, auto state,
            // existing hero, then the two lists.
            eErrorCode = srcBuf.ReadInt32(ref ieRobot);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iuidRole);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The strings are read with the same 32 argument used when writing.
            eErrorCode = srcBuf.ReadString(ref szname, 32);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadString(ref szclanName, 32);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref ieAuto);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            eErrorCode = srcBuf.ReadInt32(ref iexistHero);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // The battle hero count decides how many ints the next loop reads. A negative count
            // gives an empty list.
            eErrorCode = srcBuf.ReadInt32(ref ibatHeroListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Earlier entries are cleared so the list holds only this stream's values.
            aibatHeroList.Clear();
            for (int i = 0; i < ibatHeroListRef; ++i)
            {
                // The slot is appended and filled before the error check, so a failed read leaves
                // that slot present.
                aibatHeroList.Add(0);
                int iValue = 0;
                eErrorCode = srcBuf.ReadInt32(ref iValue);
                aibatHeroList[i] = iValue;
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            // The second count is read only after all battle hero ints have been consumed.
            eErrorCode = srcBuf.ReadInt32(ref iheroListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
            {
                return eErrorCode;
            }
            // Cleared before refilling, in the same way as the battle hero list.
            aiheroList.Clear();
            for (int i = 0; i < iheroListRef; ++i)
            {
                aiheroList.Add(0);
                int iValue = 0;
                eErrorCode = srcBuf.ReadInt32(ref iValue);
                aiheroList[i] = iValue;
                if (DrError.ErrorType.DR_NO_ERROR != eErrorCode)
                {
                    return eErrorCode;
                }
            }
            return eErrorCode;
        }
        #endregion
    }
}
