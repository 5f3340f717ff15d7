using System;

namespace SkyWarProto
{
    /// <summary>
    /// Heroes of a world-map troop; the client reads none of it, so it carries no field.
    /// </summary>
    [Serializable]
    public class BMTroopsHeroMgr : ProtoBase
    {
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            return ret;
        }
    }
}
