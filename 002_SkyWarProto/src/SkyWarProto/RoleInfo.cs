/*
 * Carries the role's login data: uid, level and experience, then a counted list of Int32 money
 * amounts, then the completed gate id and the rename count. pack and unpack walk the fields in the
 * same order, stopping at the first non-zero result.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// The role sent at login: uid, level, experience, the money of each currency, the last
    /// completed gate and how often the name was changed.
    /// </summary>
    [Serializable]
    public class RoleInfo : ProtoBase
    {
        public uint uiUid;
        public int iLevel;
        public int iExp;
        public List<int> aiMoneyList = new List<int>();
        public int iCompleteGateID;
        public uint uiChgNameTimes;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteUInt32(uiUid);
            if (ret == 0) ret = dstBuf.WriteInt32(iLevel);
            if (ret == 0) ret = dstBuf.WriteInt32(iExp);
            if (ret == 0) ret = dstBuf.WriteInt32(aiMoneyList.Count);
            // Money amounts follow their Int32 count, one Int32 per currency in list order.
            for (int i = 0; ret == 0 && i < aiMoneyList.Count; i++) ret = dstBuf.WriteInt32(aiMoneyList[i]);
            if (ret == 0) ret = dstBuf.WriteInt32(iCompleteGateID);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiChgNameTimes);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadUInt32(ref uiUid);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iLevel);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iExp);
            int count3 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count3);
            if (ret == 0) aiMoneyList.Clear();
            // Unlike the object lists elsewhere, a value is added only after it was read, so a
            // failure leaves just the amounts read in full; a count of 0 or less gives an empty
            // list.
            for (int i = 0; ret == 0 && i < count3; i++) { int v = 0; ret = srcBuf.ReadInt32(ref v); if (ret == 0) aiMoneyList.Add(v); }
            if (ret == 0) ret = srcBuf.ReadInt32(ref iCompleteGateID);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiChgNameTimes);
            return ret;
        }
    }
}
