using System;

namespace SkyWarProto
{
    /// <summary>
    /// What a scout sees of a mine: the army working it, the amount left and when its
    /// current state began.
    /// </summary>
    [Serializable]
    public class BMMineSnapshoot : ProtoBase
    {
        public BMArmySnapshoot stArmySnapshoot = new BMArmySnapshoot();
        public int iCount;
        public uint uiTimeCurStateStart;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stArmySnapshoot.pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(iCount);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiTimeCurStateStart);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stArmySnapshoot.unpack(srcBuf, cutVer);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iCount);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiTimeCurStateStart);
            return ret;
        }
    }
}
