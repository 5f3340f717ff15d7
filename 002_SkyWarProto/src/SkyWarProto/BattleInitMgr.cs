/*
 * Serializes the battle setup: a 32-bit battle type, a 32-bit count, then that many BatInitTroops
 * records. It follows the same pack and unpack pattern as the battle command records, where cutVer
 * is clamped to version 1 and passed to each troop entry.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
	/// <summary>
	/// 战斗初始化管理 
	/// </summary>
    [System.Serializable]
    public class BattleInitMgr : ProtoBase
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
        /// Writes ibatType, then itroopsRef, then the troop entries. asttroops must hold at least
        /// itroopsRef entries, and a count of zero or below writes none.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = dstBuf.WriteInt32(this.ibatType);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = dstBuf.WriteInt32(this.itroopsRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            for (int i = 0; i < this.itroopsRef; i++)
            {
                errorType = this.asttroops[i].pack(dstBuf, cutVer);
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

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType errorType = DrError.ErrorType.DR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > (uint)VERSION.CURRVERSION))
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            errorType = srcBuf.ReadInt32(ref this.ibatType);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.ReadInt32(ref this.itroopsRef);
            if (errorType != DrError.ErrorType.DR_NO_ERROR)
            {
                return errorType;
            }
            // Cleared so that asttroops[i] is the troop just added. If one troop fails to read, it
            // stays in the list and the remaining troops are skipped.
            asttroops.Clear();
            for (int i = 0; i < this.itroopsRef; i++)
            {
                asttroops.Add(new BatInitTroops());
                errorType = this.asttroops[i].unpack(srcBuf, cutVer);
                if (errorType != DrError.ErrorType.DR_NO_ERROR)
                {
                    return errorType;
                }
            }
           return errorType;
        }

      
        public int ibatType; 
        /// <summary>
        /// Count written before the troop list; callers set it to match asttroops before pack.
        /// </summary>
        public int itroopsRef; 
        public System.Collections.Generic.List<BatInitTroops> asttroops = new System.Collections.Generic.List<BatInitTroops>(); 
        public BattleInitMgr()
        {
            
        }
    }

}
