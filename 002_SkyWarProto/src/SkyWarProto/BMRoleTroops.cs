/*
 * Serializes a player's troop data as two nested records, the hero manager followed by the troops
 * manager, each through its own pack and unpack. Both directions pass on the clamped cutVer and
 * return the first error either nested call reports.
 */
using UnityEngine;

namespace SkyWarProto
{
    //玩家军队信息
    [System.Serializable]
    public class BMRoleTroops : ProtoBase
    {
        /// <summary>
        /// Both members are 1, so the cutVer passed on is always 1.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,

            CURRVERSION = 1,
        };

        //前端
        //玩家英雄信息
        public BMTroopsHeroMgr stMBHeroMgr = new BMTroopsHeroMgr();

        //玩家军队队伍信息
        public TroopsMgr stMBTroopsMgr = new TroopsMgr();

        /// <summary>
        /// Both nested managers come from field initializers before this empty body runs.
        /// </summary>
        public BMRoleTroops()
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

            // Heroes before troops; unpack reads in this order.
            eError = stMBHeroMgr.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stMBTroopsMgr.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            return eError;
        }

        /// <summary>
        /// usedSize is copied even when ret is an error.
        /// </summary>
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

			// Same order as pack, heroes first.
			eError = stMBHeroMgr.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

			eError = stMBTroopsMgr.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            return eError;
        }
    };
}
