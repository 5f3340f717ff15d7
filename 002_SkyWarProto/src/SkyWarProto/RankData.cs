/*
 * Serializes a list of rank values as a count followed by that many 32-bit integers. pack writes
 * iRankDataRef and then that many entries of aiRankData; unpack reads the count, clears the list
 * and refills it. Both stop at the first error. BMCityInfo nests this record through these
 * methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    //军力排行
    [System.Serializable]
    public class RankData : ProtoBase
    {
        /// <summary>
        /// Both members are 1, so the clamped cutVer is always 1.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,

            CURRVERSION = 1,
        };

        //排名数据个数
        public int iRankDataRef;

        //排名数据
        public System.Collections.Generic.List<int> aiRankData = new List<int>();

        public RankData()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType eError = DrError.ErrorType.DR_NO_ERROR;

            return eError;
        }

        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf buf = new DrWriteBuf(buffer, size);
            DrError.ErrorType ret = pack(buf, cutVer);
            usedSize = buf.GetUsedSize();
            return ret;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType eError = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) cutVer = (uint)VERSION.CURRVERSION;

            // The count field, not aiRankData.Count, drives the loop below; it must not exceed the
            // list length.
            eError = dstBuf.WriteInt32(iRankDataRef);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Example: count 2 with list [7, 3] writes 2, 7, 3; a count of 0 or less writes only
            // the count.
            for (int i = 0; i < iRankDataRef; ++i)
            {
                eError = dstBuf.WriteInt32(aiRankData[i]);
                if (eError != DrError.ErrorType.DR_NO_ERROR)
                {
                    return eError;
                }
            }

            return eError;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf buf = new DrReadBuf(buffer, size);
            DrError.ErrorType ret = unpack(buf, cutVer);
            usedSize = buf.GetUsedSize();
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType eError = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) cutVer = (uint)VERSION.CURRVERSION;

            eError = srcBuf.ReadInt32(ref iRankDataRef);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Clearing first keeps old entries from surviving; after a full read Count equals
            // iRankDataRef.
            aiRankData.Clear();
            for (int i = 0; i < iRankDataRef; ++i)
            {
				// The slot is added and filled before the error check, so a failed read still
				// leaves its slot at the end of the list.
				aiRankData.Add(0);
				int val_aiRankData = 0;
                eError = srcBuf.ReadInt32(ref val_aiRankData);
				aiRankData[i] = val_aiRankData;
                if (eError != DrError.ErrorType.DR_NO_ERROR)
                {
                    return eError;
                }
            }
            return eError;
        }
    };
}
