/*
 * Request to rename a troop, carrying the troop uid as an Int32 and the new name as a string
 * bounded by 32.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// Renames a troop.
    /// </summary>
    [Serializable]
    public class CSTroopsRenameReq : ProtoBase
    {
        public int iUidTroops;
        public string szName = string.Empty;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidTroops);
            if (ret == 0) ret = dstBuf.WriteString(szName, 32);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidTroops);
            // ReadString rejects a length prefix above 32, which counts the closing NUL, with
            // DR_ERROR_STRING_TOO_LONG and leaves szName unchanged.
            if (ret == 0) ret = srcBuf.ReadString(ref szName, 32);
            return ret;
        }
    }
}
