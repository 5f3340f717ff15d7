/*
 * Converts chat messages to and from bytes in the same pack and unpack pattern as the other
 * protocol classes. The messages are an empty push request, a push reply wrapping one MessageInfo,
 * a history request holding one Int32, and a history reply holding a counted list of MessageInfo.
 * The list reply writes its count first, then that many entries. Unpack reads the count, clears
 * the list and rebuilds it entry by entry. cutVer is normalized in each class and passed unchanged
 * to MessageInfo.
 */
using System;

namespace SkyWarProto
{
    #region mcs.chat.broadcast.push

    /// <summary>
    /// Message with no fields. Both pack and unpack only normalize cutVer and return success.
    /// </summary>
    [Serializable]
    public class CSChatBroadcastPushReq : ProtoBase
    {
        public CSChatBroadcastPushReq() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            // The wrapper still reports usedSize, which here is whatever the DrWriteBuf counts,
            // since this class writes nothing into it.
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Nothing is written, so the only possible result is success.
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Nothing is read from srcBuf, and the read position is left where it was.
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSChatBroadcastPushReq

    /// <summary>
    /// Reply carrying one MessageInfo, with all serialization delegated to it.
    /// </summary>
    [Serializable]
    public class CSChatBroadcastPushRsp : ProtoBase
    {
        /// <summary>
        /// Created with the message, so pack and unpack can call into it directly. Unpack fills
        /// this instance rather than replacing it.
        /// </summary>
        public MessageInfo stMsg = new MessageInfo();

        public CSChatBroadcastPushRsp() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = this.stMsg.pack(dstBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Fills stMsg in place. A nested failure is returned unchanged, and stMsg may be left
            // partly read.
            iRet = this.stMsg.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSChatBroadcastPushRsp
    #endregion

    #region mcs.chat.gethistory

    /// <summary>
    /// Request whose only payload is the Int32 iMsgId.
    /// </summary>
    [Serializable]
    public class CSChatGetHistoryReq : ProtoBase
    {
        public int iMsgId;

        public CSChatGetHistoryReq() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iMsgId);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Overwrites iMsgId from the buffer; no range check follows.
            iRet = srcBuf.ReadInt32(ref this.iMsgId);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSChatGetHistoryReq

    /// <summary>
    /// Reply holding a count, iMsgsRef, and a list of MessageInfo entries. The count is written
    /// first and controls how many entries are packed or unpacked.
    /// </summary>
    [Serializable]
    public class CSChatGetHistoryRsp : ProtoBase
    {
        /// <summary>
        /// Set separately from astMsgs.Count. Before packing, it must be between 0 and
        /// astMsgs.Count, because pack indexes astMsgs by it. With three entries and iMsgsRef 2,
        /// only the first two are written.
        /// </summary>
        public int iMsgsRef;
        public System.Collections.Generic.List<MessageInfo> astMsgs = new System.Collections.Generic.List<MessageInfo>();

        public CSChatGetHistoryRsp() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iMsgsRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }

            // Writes entries 0 through iMsgsRef - 1. A count of 0 or less writes no entries after
            // the count.
            for (int i = 0; i < this.iMsgsRef; ++i)
            {
                // Each entry shares dstBuf, so entries follow one another with no separator.
                // Unpack depends on that when it reads them back.
                iRet = astMsgs[i].pack(dstBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // The count is read before any entry, matching pack. It decides how many MessageInfo
            // reads follow.
            iRet = srcBuf.ReadInt32(ref this.iMsgsRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }

            // Drops entries left over from an earlier unpack, so the list always ends up holding
            // only what this call read.
            astMsgs.Clear();
            // Runs iMsgsRef times. A count of 0 or a negative count leaves the list empty.
            for (int i = 0; i < this.iMsgsRef; ++i)
            {
                // Each entry is added before it is filled. On failure, the list holds the entries
                // read so far plus the partly read last one.
                astMsgs.Add(new MessageInfo());
                iRet = astMsgs[i].unpack(srcBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSChatGetHistoryRsp
    #endregion

}; // end of namespace SkyWarProto
