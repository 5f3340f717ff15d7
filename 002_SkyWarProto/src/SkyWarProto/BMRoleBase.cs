/*
 * Serializes a player's basic record: identity and robot fields, name and clan name, level, power,
 * a list of money values, a chat ban flag and a head ID. pack writes them in one fixed order, with
 * the money list as a count followed by that many values, and unpack reads them back in the same
 * order. Both stop at the first result other than DR_NO_ERROR. BMCityInfo, BMCitySnapshoot and
 * BMRobotCityDBInfo nest this record through these methods.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SkyWarProto
{
    //这是玩家base顶一家结构，最基本的信息
    [System.Serializable]
    public class BMRoleBase : ProtoBase
    {
        /// <summary>
        /// Both members are 1, so the clamped cutVer is always 1 and no field depends on it.
        /// </summary>
        [System.Serializable]
        private enum VERSION : int
        {
            BASEVERSION = 1,

            CURRVERSION = 1,
        };

        //角色类型
        public int iEGamePerspective;

        //角色的唯一ID
        public int iUid;

        //是否是机器人
        public int ieRobot;

        //机器人表ID
        public int iRobotCfgID;

        //最后一次机器人资源刷新的时间
        public int iRobotTimeLastResUpdate;

        //接入层的用户ID
        public int iuidRole;

        //名称
        public string szname = string.Empty;

        //军团名称
        public string szclanName = string.Empty;

        //等级
        public int iLevel;

        //军力
        public int iPower;

        //钱
        public int iMoneyListRef;

        //钱类型数据
        public System.Collections.Generic.List<int> aiMoneyList = new List<int>();

        //禁止聊天
        public int iBanChat;

        //头像ID
        public int iHeadID;

        /// <summary>
        /// The strings and aiMoneyList get their starting values from field initializers, so a new
        /// instance packs with empty names and no money entries.
        /// </summary>
        public BMRoleBase()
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
        /// usedSize is copied from the buffer even when ret is an error, so check ret first.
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

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) cutVer = (uint)VERSION.CURRVERSION;

            // iUid is written before iEGamePerspective, the reverse of their declaration order;
            // unpack follows this written order.
            eError = dstBuf.WriteInt32(iUid);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iEGamePerspective);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(ieRobot);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iRobotCfgID);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iRobotTimeLastResUpdate);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iuidRole);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // Both names use 32 as the size argument, matching the reads in unpack.
            eError = dstBuf.WriteString(szname, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteString(szclanName, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iLevel);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iPower);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            // The count written is iMoneyListRef, not aiMoneyList.Count; keep it no larger than
            // the list, since the loop indexes up to it.
            eError = dstBuf.WriteInt32(iMoneyListRef);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Example: count 3 with list [100, 20, 5] writes 3, 100, 20, 5; a count of 0 writes no
            // values.
            for (int i = 0; i < iMoneyListRef; ++i)
            {
                eError = dstBuf.WriteInt32(aiMoneyList[i]);
                if (eError != DrError.ErrorType.DR_NO_ERROR)
                {
                    return eError;
                }
            }

            // These two fields follow the list, so where they land in the bytes moves with the
            // count.
            eError = dstBuf.WriteInt32(iBanChat);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = dstBuf.WriteInt32(iHeadID);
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

            // Reads overwrite fields in place; a failure leaves earlier fields updated and later
            // ones unchanged.
            eError = srcBuf.ReadInt32(ref iUid);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iEGamePerspective);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref ieRobot);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iRobotCfgID);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iRobotTimeLastResUpdate);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iuidRole);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadString(ref szname, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadString(ref szclanName, 32);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iLevel);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iPower);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iMoneyListRef);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }
            // Clearing first keeps old values from surviving; after a full read Count equals
            // iMoneyListRef, and a negative count leaves the list empty.
            aiMoneyList.Clear();
            for (int i = 0; i < iMoneyListRef; ++i)
            {
				// The slot is added and filled before the error check, so a failed read still
				// leaves its slot at the end of the list.
				aiMoneyList.Add(0);
				int val_aiMoneyList = 0;
                eError = srcBuf.ReadInt32(ref val_aiMoneyList);
				aiMoneyList[i] = val_aiMoneyList;
                if (eError != DrError.ErrorType.DR_NO_ERROR)
                {
                    return eError;
                }
            }

            // Read after the list, so a count that does not match the bytes shifts these two
            // fields.
            eError = srcBuf.ReadInt32(ref iBanChat);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            eError = srcBuf.ReadInt32(ref iHeadID);
            if (eError != DrError.ErrorType.DR_NO_ERROR)
            {
                return eError;
            }

            return eError;
        }
    };
}
