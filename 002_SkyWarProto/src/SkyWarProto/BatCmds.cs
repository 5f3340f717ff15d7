/*
 * Serializes the records of a battle command stream to and from a binary buffer. The records cover
 * rounds, passive buff additions, hero and camp property edits, buff triggers with their affected
 * targets, buff removals, order headers and hero action markers. Each type's pack writes its
 * public fields to a DrWriteBuf in a fixed order, and its unpack reads them back from a DrReadBuf
 * in the same order; both stop at the first error code and return it. Records nest:
 * BatLogBuffTigger packs BatLogAffected entries, which pack BatLogHeroProEdit and
 * BatLogCampProEdit entries, and BatLogBuffPassivityAdd packs BatLogBuffPassivity entries. Every
 * list is preceded on the wire by an int count field that the caller sets before pack and that
 * unpack uses to rebuild the list.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
	/// <summary>
	/// 战斗命令流 回合信息 
	/// </summary>
    [System.Serializable]
    public class BatLogRound : ProtoBase
    {
        /// <summary>
        /// Only one version exists, so CURRVERSION equals BASEVERSION (1). pack and unpack use it
        /// only to clamp cutVer; every class in this file repeats the same enum.
        /// </summary>
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        /// <summary>
        /// Does no work and always returns DR_NO_ERROR. Calling it leaves every field as it was.
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        /// <summary>
        /// Wraps the raw array in a DrWriteBuf limited to size bytes and packs into it. usedSize is
        /// copied from the buffer even when pack returns an error, so the caller can see how far
        /// writing got before the failure.
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Writes cid as one 8-bit value. The result is the first non-DR_NO_ERROR code from the
        /// buffer, or DR_NO_ERROR when every write succeeds.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            // A cutVer of 0 means "current", and any value above the current version is lowered to
            // it, so both 0 and 7 become 1. Only version 1 exists, so the clamped value does not
            // change which fields are written; nested records receive it unchanged.
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.cid);
            // Each write is checked and the method returns at once on failure. Bytes already
            // written stay in the buffer, and no rollback is done.
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        /// <summary>
        /// Mirror of the array pack overload. It reads from the first size bytes of buffer and
        /// reports the consumed byte count in usedSize, also when unpack fails.
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads the fields in exactly the order pack writes them. A field-order change made in
        /// only one of the two methods would make every later read land on the wrong bytes.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.cid);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        /// <summary>
        /// Sole payload of this record, stored as a signed byte (-128 to 127).
        /// </summary>
        public sbyte cid; 
        public BatLogRound()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 Buff被动增加 
	/// </summary>
    [System.Serializable]
    public class BatLogBuffPassivity : ProtoBase
    {
        /// <summary>
        /// This record is packed on its own or as an element of BatLogBuffPassivityAdd.astbuffList,
        /// where the parent passes its own cutVer down.
        /// </summary>
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Layout is iuidBuff then icfgIDBuff, both 32-bit. If the first write fails, the second is
        /// not attempted.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt32(this.iuidBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.icfgIDBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads iuidBuff then icfgIDBuff and returns after the first failed read. Any field after
        /// the failure keeps its earlier value.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt32(ref this.iuidBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.icfgIDBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        /// <summary>
        /// Written as a full 32-bit int, unlike the 16-bit unuidBuff of BatLogBuffTigger and
        /// BatLogBuffRemove.
        /// </summary>
        public int iuidBuff; 
        public int icfgIDBuff; 
        public BatLogBuffPassivity()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 Buff被动增加集合 
	/// </summary>
    [System.Serializable]
    public class BatLogBuffPassivityAdd : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Layout is iuidHero, then ibuffListRef as a 32-bit count, then that many
        /// BatLogBuffPassivity records back to back. With a count of 2, the stream holds the hero
        /// id, the value 2, entry 0 and entry 1.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt32(this.iuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.ibuffListRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // The loop is driven by ibuffListRef, not by astbuffList.Count. The list must
            // therefore hold at least ibuffListRef entries before pack. A count of zero or below
            // writes only the count and no entries.
            for (int i = 0; i < this.ibuffListRef; i++)
            {
                errorType = this.astbuffList[i].pack(dstBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads the count first, then builds exactly that many new entries. After a successful
        /// call with a non-negative count, astbuffList.Count equals ibuffListRef.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt32(ref this.iuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.ibuffListRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Clearing is needed because the loop reads astbuffList[i] right after Add. That index
            // refers to the newly added element only when the list started empty; otherwise old
            // entries would be overwritten and new ones left unread.
            astbuffList.Clear();
            for (int i = 0; i < this.ibuffListRef; i++)
            {
                astbuffList.Add(new BatLogBuffPassivity());
                // If an entry fails to read, it stays in the list partly filled and no further
                // entries are added. After an error, Count can therefore be below ibuffListRef.
                errorType = this.astbuffList[i].unpack(srcBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
           return errorType;
        }

      
        public int iuidHero; 
        /// <summary>
        /// Count written before the entries; when packing, the caller sets it by hand to match
        /// astbuffList.
        /// </summary>
        public int ibuffListRef; 
        /// <summary>
        /// Starts empty. Callers fill it before pack, and unpack replaces its contents.
        /// </summary>
        public System.Collections.Generic.List<BatLogBuffPassivity> astbuffList = new System.Collections.Generic.List<BatLogBuffPassivity>(); 
        public BatLogBuffPassivityAdd()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 属性变化 
	/// </summary>
    [System.Serializable]
    public class BatLogHeroProEdit : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Layout is cuidHero and ceProID as 8-bit values, then ivalue as a 32-bit value, six
        /// fields of payload in all. This record is also packed inside
        /// BatLogAffected.astheroProEdit with the parent's cutVer.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.ceProID);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.ivalue);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads the same three fields in the same order and stops at the first failed read.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.ceProID);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.ivalue);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        public sbyte cuidHero; 
        public sbyte ceProID; 
        /// <summary>
        /// Full 32-bit value, so it can hold negative amounts as well as positive ones.
        /// </summary>
        public int ivalue; 
        public BatLogHeroProEdit()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 怒气变化 
	/// </summary>
    [System.Serializable]
    public class BatLogCampProEdit : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Same shape as BatLogHeroProEdit without the property id: cuidHero as 8-bit, then ivalue
        /// as 32-bit. Instances appear as elements of BatLogAffected.astcampProEdit.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.ivalue);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads cuidHero then ivalue and returns the first error met.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.ivalue);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        public sbyte cuidHero; 
        public int ivalue; 
        public BatLogCampProEdit()
        {
            
        }
    }

    /// <summary>
    /// Record for one affected target: a fixed header of five values followed by three counted
    /// lists. It is the element type of BatLogBuffTigger.astaffectedList, so its size varies with
    /// the lengths of its own lists.
    /// </summary>
    [System.Serializable]
    public class BatLogAffected : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Wire order is cuidHero, cbuffTargetIndex and cbuffEffectCfgID as 8-bit values,
        /// ihpRecovre as 32-bit, then cfailCause as 8-bit. After that, each list's 32-bit count is
        /// followed by its entries: ushort order indices, then BatLogHeroProEdit records, then
        /// BatLogCampProEdit records. Counts of 2, 1 and 0 give: count 2, two ushorts, count 1, one
        /// hero edit, count 0.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.cbuffTargetIndex);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.cbuffEffectCfgID);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.ihpRecovre);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.cfailCause);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.iBuffTiggerOrderIndexRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Each of the three loops uses its own count field as the bound. Each list must hold
            // at least that many entries, and a count of zero or below writes none.
            for (int i = 0; i < this.iBuffTiggerOrderIndexRef; i++)
            {
                errorType = dstBuf.WriteUInt16(this.aunBuffTiggerOrderIndex[i]);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            errorType = dstBuf.WriteInt32(this.iheroProEditRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Nested records get the already clamped cutVer, so the whole subtree is written at
            // one version.
            for (int j = 0; j < this.iheroProEditRef; j++)
            {
                errorType = this.astheroProEdit[j].pack(dstBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            errorType = dstBuf.WriteInt32(this.icampProEditRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            for (int k = 0; k < this.icampProEditRef; k++)
            {
                errorType = this.astcampProEdit[k].pack(dstBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads the header, then each count followed by its list, in pack's order. Each list is
        /// cleared before it is rebuilt, so entries from an earlier call never mix with new ones.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.cbuffTargetIndex);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.cbuffEffectCfgID);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.ihpRecovre);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.cfailCause);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.iBuffTiggerOrderIndexRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Cleared so that index i below always refers to the slot just added.
            aunBuffTiggerOrderIndex.Clear();
            for (int i = 0; i < this.iBuffTiggerOrderIndexRef; i++)
            {
                // A placeholder 0 is added first so that the indexer assignment below has an
                // element to overwrite.
                aunBuffTiggerOrderIndex.Add(0);
                ushort aunBuffTiggerOrderIndexTmp = 0;
                errorType = srcBuf.ReadUInt16(ref aunBuffTiggerOrderIndexTmp);
                // The value is stored before the error check. On failure the list already holds
                // this entry, and later ones are missing.
                this.aunBuffTiggerOrderIndex[i] = aunBuffTiggerOrderIndexTmp;
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            errorType = srcBuf.ReadInt32(ref this.iheroProEditRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Same clear, add and read pattern as above; a failure leaves the partly read record
            // as the last element.
            astheroProEdit.Clear();
            for (int j = 0; j < this.iheroProEditRef; j++)
            {
                astheroProEdit.Add(new BatLogHeroProEdit());
                errorType = this.astheroProEdit[j].unpack(srcBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            errorType = srcBuf.ReadInt32(ref this.icampProEditRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Rebuilt last, matching its position at the end of the packed layout.
            astcampProEdit.Clear();
            for (int k = 0; k < this.icampProEditRef; k++)
            {
                astcampProEdit.Add(new BatLogCampProEdit());
                errorType = this.astcampProEdit[k].unpack(srcBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
           return errorType;
        }

      
        public sbyte cuidHero; 
        public sbyte cbuffTargetIndex; 
        public sbyte cbuffEffectCfgID; 
        /// <summary>
        /// 32-bit value in the header, written between the two 8-bit fields cbuffEffectCfgID and
        /// cfailCause.
        /// </summary>
        public int ihpRecovre; 
        public sbyte cfailCause; 
        /// <summary>
        /// The three Ref fields are the counts written before their lists. Unpack sets them from
        /// the stream, and callers set them before pack.
        /// </summary>
        public int iBuffTiggerOrderIndexRef; 
        public int iheroProEditRef; 
        public int icampProEditRef; 
        /// <summary>
        /// Order indices are stored as unsigned 16-bit values (0 to 65535).
        /// </summary>
        public System.Collections.Generic.List<ushort> aunBuffTiggerOrderIndex = new System.Collections.Generic.List<ushort>(); 
        public System.Collections.Generic.List<BatLogHeroProEdit> astheroProEdit = new System.Collections.Generic.List<BatLogHeroProEdit>(); 
        public System.Collections.Generic.List<BatLogCampProEdit> astcampProEdit = new System.Collections.Generic.List<BatLogCampProEdit>(); 
        public BatLogAffected()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 Buff效果触发 
	/// </summary>
    [System.Serializable]
    public class BatLogBuffTigger : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Layout is unuidBuff as unsigned 16-bit and icfgID as 32-bit, then seven 8-bit fields in
        /// order (cfatherHero, ccarrierHero, cround, ccdCur, clayerCount, cfailCause,
        /// ctriggerHero). These are followed by iaffectedListRef and that many BatLogAffected
        /// records, each with its own nested lists.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteUInt16(this.unuidBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.icfgID);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.cfatherHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.ccarrierHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.cround);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.ccdCur);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.clayerCount);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.cfailCause);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt8(this.ctriggerHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.iaffectedListRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Bounded by iaffectedListRef; astaffectedList must hold at least that many entries.
            // Each entry writes its whole subtree before the next one starts.
            for (int i = 0; i < this.iaffectedListRef; i++)
            {
                errorType = this.astaffectedList[i].pack(dstBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads the header in pack's order, then rebuilds astaffectedList from the count. A
        /// failure anywhere in a nested record ends the whole call with that record's error code.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadUInt16(ref this.unuidBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.icfgID);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.cfatherHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.ccarrierHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.cround);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.ccdCur);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.clayerCount);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.cfailCause);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt8(ref this.ctriggerHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.iaffectedListRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Cleared so that astaffectedList[i] is the element just added. Each new
            // BatLogAffected also clears and refills its own lists.
            astaffectedList.Clear();
            for (int i = 0; i < this.iaffectedListRef; i++)
            {
                astaffectedList.Add(new BatLogAffected());
                errorType = this.astaffectedList[i].unpack(srcBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
           return errorType;
        }

      
        /// <summary>
        /// Unsigned 16-bit (0 to 65535), the same width as BatLogBuffRemove.unuidBuff.
        /// </summary>
        public ushort unuidBuff; 
        public int icfgID; 
        public sbyte cfatherHero; 
        public sbyte ccarrierHero; 
        public sbyte cround; 
        public sbyte ccdCur; 
        public sbyte clayerCount; 
        public sbyte cfailCause; 
        public sbyte ctriggerHero; 
        /// <summary>
        /// Count of BatLogAffected records written after the header.
        /// </summary>
        public int iaffectedListRef; 
        public System.Collections.Generic.List<BatLogAffected> astaffectedList = new System.Collections.Generic.List<BatLogAffected>(); 
        public BatLogBuffTigger()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 移除BUFF 
	/// </summary>
    [System.Serializable]
    public class BatLogBuffRemove : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Layout is cuidHero as 8-bit, then unuidBuff as unsigned 16-bit.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteUInt16(this.unuidBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads cuidHero then unuidBuff and returns the first failure.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadUInt16(ref this.unuidBuff);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        public sbyte cuidHero; 
        public ushort unuidBuff; 
        public BatLogBuffRemove()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 命令包 
	/// </summary>
    [System.Serializable]
    public class BatOrder : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Layout is ceLogType as 8-bit, then unindex as unsigned 16-bit. The record carries no
        /// data beyond these two values.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.ceLogType);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteUInt16(this.unindex);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads ceLogType then unindex in pack's order and returns the first failure.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.ceLogType);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadUInt16(ref this.unindex);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        public sbyte ceLogType; 
        /// <summary>
        /// Unsigned 16-bit, so values run from 0 to 65535.
        /// </summary>
        public ushort unindex; 
        public BatOrder()
        {
            
        }
    }

	/// <summary>
	/// 战斗命令流 用于标记英雄的行为 
	/// </summary>
    [System.Serializable]
    public class BatHeroAction : ProtoBase
    {
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = BASEVERSION,
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            return errorType;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType result = pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Writes only cuidHero as one 8-bit value, the same shape as BatLogRound with a different
        /// field.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt8(this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            return errorType;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType result = unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return result;
        }

        /// <summary>
        /// Reads the single byte and returns its status.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt8(ref this.cuidHero);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
           return errorType;
        }

      
        public sbyte cuidHero; 
        public BatHeroAction()
        {
            
        }
    }

}
