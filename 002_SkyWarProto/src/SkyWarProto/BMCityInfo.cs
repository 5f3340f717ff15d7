/*
 * Bundles a player's role base, troops, city base, the list of players spying on them, offline
 * data, rank data and a version number into one record. pack writes the nested records through
 * their own pack calls and the spy list as a count followed by that many values; unpack reads them
 * back in the same order. Each step returns the first error it meets, so a failure leaves the rest
 * unwritten or unread.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SkyWarProto
{
    //玩家信息
    [System.Serializable]
    public class BMCityInfo : ProtoBase
    {
        /// <summary>
        /// Both members are 1, so the clamped cutVer passed on to every nested record is 1.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        };

        //前端
        //玩家的基本信息
        public BMRoleBase stRoleBase;

        //军队信息
        public BMRoleTroops stRoleTroops;

        //城池的基本信息  这个就是玩家的基本信息
        public BMCityBase stCityBase;

        //被玩家监视的个数
        public int iUidSpyOnRef;

        //被玩家监视的ID列表
        public System.Collections.Generic.List<int> aiUidSpyOn = new List<int>();

        //离线报告信息
        public BMOfflineData stofflineData;

        //排行榜数据
        public RankData stRankData;

        //数据版本
        public int iVersion;

        /// <summary>
        /// Creates every nested record so pack and unpack can call into them directly; assigning
        /// null to any of them afterwards makes both methods throw.
        /// </summary>
        public BMCityInfo()
        {
            stRoleBase = new BMRoleBase();
            stRoleTroops = new BMRoleTroops();
            stCityBase = new BMCityBase();
            stofflineData = new BMOfflineData();
            stRankData = new RankData();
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


            eError = stRoleBase.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stRoleTroops.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stCityBase.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // The count written is iUidSpyOnRef, not aiUidSpyOn.Count; it must not exceed the list
            // length, since the loop below indexes the list up to it.
            eError = dstBuf.WriteInt32(iUidSpyOnRef);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Example: count 2 with list [5, 9] writes 2, 5, 9; count 3 with the same list throws
            // ArgumentOutOfRangeException at i = 2. A count of 0 or less writes no entries.
            for (int i = 0; i < iUidSpyOnRef; ++i)
            {
                eError = dstBuf.WriteInt32(aiUidSpyOn[i]);
                if (eError != DrError.ErrorType.DR_NO_ERROR)
                {
                    return eError;
                }
            }

            eError = stofflineData.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            //排行榜数据
            eError = stRankData.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // iVersion is ordinary data written last; it is not the cutVer used above.
            eError = dstBuf.WriteInt32(iVersion);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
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



            eError = stRoleBase.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stRoleTroops.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stCityBase.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iUidSpyOnRef);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Clearing first keeps old entries from surviving; after a full read Count equals
            // iUidSpyOnRef, and a negative count leaves the list empty.
            aiUidSpyOn.Clear();
            for (int i = 0; i < iUidSpyOnRef; ++i)
            {
				// The slot is added before the read and filled before the error check, so a failed
				// read still leaves a slot for it at the end of the list.
				aiUidSpyOn.Add(0);
				int val_aiUidSpyOn = 0;
                eError = srcBuf.ReadInt32(ref val_aiUidSpyOn);
				aiUidSpyOn[i] = val_aiUidSpyOn;
                if (eError != DrError.ErrorType.DR_NO_ERROR)
                {
                    return eError;
                }
            }

            eError = stofflineData.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            //排行榜数据
            eError = stRankData.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // Read last, matching its place in pack.
            eError = srcBuf.ReadInt32(ref iVersion);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            return eError;
        }
    }
}
