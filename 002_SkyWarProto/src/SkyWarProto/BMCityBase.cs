/*
 * Turns a city's base record into bytes and back through DrWriteBuf and DrReadBuf, writing and
 * reading the same fields in one fixed order. The array overloads wrap a caller buffer and report
 * the bytes used; the buffer overloads do the work and return the first error they meet. The
 * position is a nested BMPoint serialized in the middle of the record by its own pack and unpack.
 * BMCityInfo, BMCitySnapshoot and BMRobotCityDBInfo embed this record through these methods.
 */
using UnityEngine;


namespace SkyWarProto
{
    //玩家信息
    [System.Serializable]
    public class BMCityBase : ProtoBase
    {
        /// <summary>
        /// Both members are 1, so any cutVer given to pack or unpack ends up as 1.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,

            CURRVERSION = 1,
        };

        //前端
        //城池的唯一ID
        public int iUidCity;

        //对应的接入服务器ID
        public int iRoleServerID;

        //ab战开始时间
        public uint uiABStartTime;

        //ab战持续时间(秒)
        public uint uiABTime;

        //耐久度
        public int iDurableVal;

        //上次更新耐久度的时间
        public uint uiTimeLastDurable;

        //点位信息
        public BMPoint stPos = new BMPoint();

        //上次迁城的时间
        public uint uiTimeLastMoveCity;

        //迁城次数
        public int iMoveCityCount;

        //击杀战力最高的敌人
        public int iKillMaxPowerEnemy;

        //总的战力
        public int iTotalPower;

		//城池显示状态(1:附庸,2:凯旋,3:正常)
		public sbyte cCityShowState;

        //状态结束显示时间
        public uint uiTimeCityShow;

        //城池等级
        public sbyte cCityLevel;

        /// <summary>
        /// stPos is created by its field initializer before this empty body runs, so pack and
        /// unpack can call into it directly.
        /// </summary>
        public BMCityBase()
        {
        }

        /// <summary>
        /// Changes no field and always returns DR_NO_ERROR.
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eError = DrError.ErrorType.DR_NO_ERROR;

            return eError;
        }

        /// <summary>
        /// usedSize is copied from the buffer even when ret is an error, so read ret first.
        /// </summary>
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

            // Example: a cutVer of 0 or 3 becomes 1. The value is only forwarded to stPos.pack;
            // the fields written here do not depend on it.
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) cutVer = (uint)VERSION.CURRVERSION;

            // The order of these writes is the byte layout; unpack must read the same fields in
            // the same order.
            eError = dstBuf.WriteInt32(iUidCity);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iRoleServerID);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiABStartTime);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiABTime);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iDurableVal);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiTimeLastDurable);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // The position sits between the durability time and the move-city time, and its own
            // pack decides how many bytes it adds.
            eError = stPos.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiTimeLastMoveCity);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            eError = dstBuf.WriteInt32(iMoveCityCount);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iKillMaxPowerEnemy);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            eError = dstBuf.WriteInt32(iTotalPower);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

			// The display state goes out as one signed byte, followed by its 32-bit end time.
			eError = dstBuf.WriteInt8(cCityShowState);
			if (eError != DrError.ErrorType.DR_NO_ERROR)
			{
				return eError;
			}

            eError = dstBuf.WriteUInt32(uiTimeCityShow);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // The level is the final byte of the record.
            eError = dstBuf.WriteInt8(cCityLevel);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            return eError;
        }

        /// <summary>
        /// Mirror of the array pack; usedSize shows how far reading got, also after a failure.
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

            // Each read overwrites its field in place; a failure leaves earlier fields with new
            // values and later fields with their old ones.
            eError = srcBuf.ReadInt32(ref iUidCity);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iRoleServerID);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiABStartTime);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiABTime);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iDurableVal);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiTimeLastDurable);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // Same position as in pack; moving it on one side only would shift every later field.
            eError = stPos.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiTimeLastMoveCity);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iMoveCityCount);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iKillMaxPowerEnemy);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            eError = srcBuf.ReadInt32(ref iTotalPower);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

			// One-byte read matching the single signed byte written in pack.
			eError = srcBuf.ReadInt8(ref cCityShowState);
			if (eError != DrError.ErrorType.DR_NO_ERROR)
			{
				return eError;
			}

            eError = srcBuf.ReadUInt32(ref uiTimeCityShow);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            eError = srcBuf.ReadInt8(ref cCityLevel);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            return eError;
        }
    }
}
