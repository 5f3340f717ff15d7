/*
 * Holds a player's name and clan name together with a role base and a city base, and turns them
 * into bytes and back through DrWriteBuf and DrReadBuf. pack writes the two strings first, then
 * the two nested records through their own pack; unpack reads in the same order and stops at the
 * first error.
 */
using UnityEngine;

namespace SkyWarProto
{
    //玩家城池快照
    [System.Serializable]
    public class BMCitySnapshoot : ProtoBase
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

        public string szName = string.Empty;

        public string szClanName = string.Empty;

        //玩家的基本信息
        public BMRoleBase stRoleBase = new BMRoleBase();

        //城池的基本信息  这个就是玩家的基本信息
        public BMCityBase stCityBase = new BMCityBase();

        /// <summary>
        /// The strings start as string.Empty and the nested records are built by field
        /// initializers, so a new instance can be packed at once.
        /// </summary>
        public BMCitySnapshoot()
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


            // Both strings are written with 32 as the size argument, and unpack reads them with
            // the same 32; changing one side alone would misalign the nested records that follow.
            eError = dstBuf.WriteString(szName, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteString(szClanName, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // Role base then city base, the order unpack expects.
            eError = stRoleBase.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stCityBase.pack(dstBuf, cutVer);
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

            // Names are read before the nested records, matching pack.
            eError = srcBuf.ReadString(ref szName, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadString(ref szClanName, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stRoleBase.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stCityBase.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            return eError;
        }
    }
}
