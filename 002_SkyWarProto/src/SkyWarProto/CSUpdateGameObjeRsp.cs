/*
 * Push message carrying two lists, game objects added or changed and then game objects removed,
 * each written as an Int32 count followed by its elements.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// Push: game objects the server added or changed, then the ones it removed.
    /// </summary>
    [Serializable]
    public class CSUpdateGameObjeRsp : ProtoBase
    {
        public List<GameObjInfo> astobjUpdate = new List<GameObjInfo>();
        public List<GameObjRemoveInfo> astobjRemove = new List<GameObjRemoveInfo>();

        /// <summary>
        /// The update list comes first; the remove count is only written if every update element
        /// packed without error.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astobjUpdate.Count);
            for (int i = 0; ret == 0 && i < astobjUpdate.Count; i++) ret = astobjUpdate[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astobjRemove.Count);
            for (int i = 0; ret == 0 && i < astobjRemove.Count; i++) ret = astobjRemove[i].pack(dstBuf, cutVer);
            return ret;
        }

        /// <summary>
        /// Each list is cleared only after its own count was read, so a failure in the first list
        /// leaves astobjRemove holding its previous contents.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            if (ret == 0) astobjUpdate.Clear();
            for (int i = 0; ret == 0 && i < count0; i++) { GameObjInfo v = new GameObjInfo(); astobjUpdate.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count1 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count1);
            if (ret == 0) astobjRemove.Clear();
            // Entries join the list before unpacking, so a failed element remains half read; a
            // count of 0 or below leaves the list empty.
            for (int i = 0; ret == 0 && i < count1; i++) { GameObjRemoveInfo v = new GameObjRemoveInfo(); astobjRemove.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
