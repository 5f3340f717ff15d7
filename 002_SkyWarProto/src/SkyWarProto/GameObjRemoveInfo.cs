/*
 * Identifies one removed game object by type and uid, two Int32 values; CSUpdateGameObjeRsp sends
 * a list of these after its updated objects.
 */
using System;

namespace SkyWarProto
{
    /// <summary>
    /// A game object the server removed: its type and uid, in GameObjInfo's order.
    /// </summary>
    [Serializable]
    public class GameObjRemoveInfo : ProtoBase
    {
        public int ieGameObjType;
        public int iUidObject;

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(ieGameObjType);
            if (ret == 0) ret = dstBuf.WriteInt32(iUidObject);
            return ret;
        }

        /// <summary>
        /// The type is read first; the uid is read only if that succeeded, and a failure leaves it
        /// unchanged.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref ieGameObjType);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iUidObject);
            return ret;
        }
    }
}
