using System;

namespace SkyWarProto
{
    /// <summary>
    /// One building on the main land: uid (its last three digits are the config id), level,
    /// grid position and the time its upgrade started (0 when not upgrading).
    /// </summary>
    [Serializable]
    public class MapBuilding : ProtoBase
    {
        public int iUidBuilding;
        public int iLevel;
        public int iX;
        public int iY;
        public uint uiTimeUpdateStart;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidBuilding);
            if (ret == 0) ret = dstBuf.WriteInt32(iLevel);
            if (ret == 0) ret = dstBuf.WriteInt32(iX);
            if (ret == 0) ret = dstBuf.WriteInt32(iY);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiTimeUpdateStart);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidBuilding);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iLevel);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iX);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iY);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiTimeUpdateStart);
            return ret;
        }
    }
}
