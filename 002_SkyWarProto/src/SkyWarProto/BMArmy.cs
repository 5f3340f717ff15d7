/*
 * Turns one army record into bytes through DrWriteBuf and back through DrReadBuf, one field at a
 * time in a fixed order. The array overloads of pack and unpack wrap the caller's buffer, call the
 * buffer overload and hand back how many bytes were used. The buffer overloads stop at the first
 * result that is not DR_NO_ERROR and return it, so a failure leaves the buffer partly written or
 * the object partly filled. The three BMPoint members are written by their own pack and unpack in
 * the middle of the record, and both methods must keep the same order for the bytes to round-trip.
 */
using UnityEngine;

namespace SkyWarProto
{
    //军队
    [System.Serializable]
    public class BMArmy : ProtoBase
    {
        /// <summary>
        /// Sets the ceiling for cutVer; with both members at 1, the clamp in pack and unpack turns
        /// every incoming cutVer into 1.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,

            /// <summary>
            /// pack and unpack compare cutVer against this value, so values from 1 up to it pass
            /// through unchanged and anything else is replaced by it.
            /// </summary>
            CURRVERSION = 1,
        };

        //军队ID
        public uint uiUidArmy;

        //用户ID
        public uint uiUidRole;

        //队伍ID
        public int iUidTroop;

        //军队任务类型
        public int iEArmyObjective;

        //军队速度
        public int iSpeed;

        //目标城池ID
        public uint uiUidTargetCity;

        //玩家军队移动起始时间
        public uint uiTimeStartOff;

        //玩家军队到达时间
        public uint uiTimeGetTo;

        //满员时你英雄的总战斗力
        public int iTotalPower;

        //目标单位类型
        public int ieUnitTypeTarget;

        //持有资源大小
        public int iCollectResCount;

        //持有资源类型
        public sbyte cCollectResType;

        //矿点等级
        public sbyte cMineLevel;

        //起点坐标
        public BMPoint stPointStart = new BMPoint();

        //目标坐标
        public BMPoint stPointTarget = new BMPoint();

        //当前点
        public BMPoint stPointCur = new BMPoint();

        /// <summary>
        /// The three BMPoint members are created by their field initializers before this empty body
        /// runs, so a fresh instance can be packed at once; setting one of them to null makes pack
        /// and unpack throw.
        /// </summary>
        public BMArmy()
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
        /// size is the usable length of buffer given to DrWriteBuf. usedSize is set from the buffer
        /// whether or not ret is an error, so callers should check ret before trusting it.
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0u)
        {
            DrWriteBuf buf = new DrWriteBuf(buffer, size);
            DrError.ErrorType ret = pack(buf, cutVer);
            usedSize = buf.GetUsedSize();
            return ret;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0u)
        {
            DrError.ErrorType eError = DrError.ErrorType.DR_NO_ERROR;

            // A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION: 0 gives 1 and 7 gives
            // 1. The result reaches only the nested BMPoint calls, since this class writes the
            // same fields for every version.
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) cutVer = (uint)VERSION.CURRVERSION;

            // IDs, objective and speed go first, in the order unpack reads them; the two unsigned
            // IDs use the unsigned writer and the rest the signed one.
            eError = dstBuf.WriteUInt32(uiUidArmy);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiUidRole);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iUidTroop);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iEArmyObjective);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iSpeed);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiUidTargetCity);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // The points come after the target city and before the two times, not where they are
            // declared; each point's own pack decides how many bytes it adds.
            eError = stPointStart.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stPointTarget.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stPointCur.pack(dstBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }


            eError = dstBuf.WriteUInt32(uiTimeStartOff);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteUInt32(uiTimeGetTo);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iTotalPower);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(ieUnitTypeTarget);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iCollectResCount);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // The two sbyte fields close the record as single signed bytes, so their values stay
            // within -128 to 127.
            eError = dstBuf.WriteInt8(cCollectResType);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            eError = dstBuf.WriteInt8(cMineLevel);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Reached only when every write succeeded, so eError is DR_NO_ERROR here.
            return eError;
        }

        /// <summary>
        /// Mirror of the array pack: usedSize reports how far the reader got, also after a failure.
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

            // Each read overwrites its field in place; if one fails, fields before it hold new
            // values and fields after it keep their old ones.
            eError = srcBuf.ReadUInt32(ref uiUidArmy);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiUidRole);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iUidTroop);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iEArmyObjective);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iSpeed);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiUidTargetCity);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // Must stay at the same place as in pack, after the target city and before the start
            // time, or every later field is read from the wrong bytes.
            eError = stPointStart.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stPointTarget.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = stPointCur.unpack(srcBuf, cutVer);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadUInt32(ref uiTimeStartOff);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }


            eError = srcBuf.ReadUInt32(ref uiTimeGetTo);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iTotalPower);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref ieUnitTypeTarget);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iCollectResCount);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt8(ref cCollectResType);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            eError = srcBuf.ReadInt8(ref cMineLevel);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            return eError;
        }
    }
}
