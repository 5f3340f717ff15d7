/*
 * Serializes a role base followed by a city base, each through its own pack and unpack, stopping
 * at the first error. It carries the same two nested records as BMCitySnapshoot but without the
 * two leading name strings, so the bytes of the two types are not interchangeable.
 */
using UnityEngine;

namespace SkyWarProto
{
    //玩家信息
    [System.Serializable]
    public class BMRobotCityDBInfo : ProtoBase
    {
        /// <summary>
        /// Both members are 1, so every cutVer given to pack or unpack becomes 1 before it is
        /// forwarded.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        };

        //前端
        //玩家的基本信息
        public BMRoleBase stRoleBase = new BMRoleBase();

        //城池的基本信息  这个就是玩家的基本信息
        public BMCityBase stCityBase = new BMCityBase();


        /// <summary>
        /// Both nested records come from field initializers, so this empty body leaves the instance
        /// ready to pack.
        /// </summary>
        public BMRobotCityDBInfo()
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


            // Role base first, city base second; unpack reads them in this order.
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



            // Same order as pack, so the city base starts right where the role base's bytes end.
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
