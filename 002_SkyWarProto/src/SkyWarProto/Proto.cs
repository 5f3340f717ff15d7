/*
 * Defines game messages, each of which writes its public fields into a DrWriteBuf and reads them
 * back from a DrReadBuf in one fixed order. Every class has a byte-array pack/unpack pair that
 * wraps the array in a buffer object, calls the buffer-based overload and reports the used size.
 * The buffer-based overload first clamps the version, then handles each field in turn and stops at
 * the first result other than DR_NO_ERROR. Messages that hold a list write an Int32 count followed
 * by that many elements. Nested types receive the same buffer and version, so their bytes sit
 * inline. pack and unpack of a class must keep the same field order, because nothing on the wire
 * names a field.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    //SYNC CSLoginOrderListRsp 接单列表
    [Serializable]
    public class CSLoginOrderListRsp : ProtoBase
    {
        /// <summary>
        /// Element count sent ahead of the orders. Both pack and unpack loop on this value, not on
        /// astOrderList.Count, so a sender must set it and keep it no greater than the list length.
        /// After unpack it equals the number of orders read.
        /// </summary>
        public Int32 iOrderListRef;
        /// <summary>
        /// Holds the orders. pack writes only the first iOrderListRef entries, and unpack clears
        /// the list and refills it.
        /// </summary>
        public List<OrderUnit> astOrderList = new List<OrderUnit>();
        /// <summary>
        /// These three UInt32 values follow the whole list on the wire, in declared order. This
        /// class copies them as raw numbers and gives them no unit.
        /// </summary>
        public UInt32 uiNextNewOrderTime;
        public UInt32 uiNextSubmitTime;
        public UInt32 uiNextRefreshTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            // A cutVer of 0 means current, and a value above CURRVERSION is lowered to it. With
            // CURRVERSION equal to 1, a call with 0, 1 or 7 all continue with cutVer 1, and that
            // value is passed to every nested OrderUnit.
            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iOrderListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            // Loops on the count field, not the list size. With iOrderListRef 2 and three list
            // entries, only entries 0 and 1 are written. A negative count writes no elements but
            // still sends the negative count.
            for (int i = 0; i < iOrderListRef; i++)
            {
                // Each OrderUnit appends its own encoding right after the previous one; an error
                // inside any element aborts the whole message.
                eRet = astOrderList[i].pack(dstBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eRet)
                {
                    return eRet;
                }
            }
            // Written only after every order succeeded, so a reader reaches these values only by
            // decoding the full list first.
            eRet = dstBuf.WriteUInt32(uiNextNewOrderTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteUInt32(uiNextSubmitTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteUInt32(uiNextRefreshTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            // Every failing write has already returned, so this returns DR_NO_ERROR.
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            // Same clamp as in pack, so both directions hand OrderUnit the same version.
            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }


            // The count is stored straight into iOrderListRef, so it is replaced even if a later
            // element fails to decode.
            eRet = srcBuf.ReadInt32(ref iOrderListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            // Clearing drops orders from any earlier decode into this instance. Without it,
            // astOrderList[i] would address an old entry while Add appended blank ones after it.
            astOrderList.Clear();
            // A count of 0 or less reads no elements. If an error stops the loop, the list holds
            // the orders read so far plus the one that failed part way.
            for (int i = 0; i < iOrderListRef; i++)
            {
                // The blank OrderUnit is added first so that index i names it during its unpack.
                astOrderList.Add(new OrderUnit());
                eRet = astOrderList[i].unpack(srcBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eRet)
                {
                    return eRet;
                }
            }
            // Read only after all orders decoded, matching the position pack gives these times.
            eRet = srcBuf.ReadUInt32(ref uiNextNewOrderTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadUInt32(ref uiNextSubmitTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadUInt32(ref uiNextRefreshTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Private to this class, so each message carries its own version pair; CURRVERSION is the
        /// value pack and unpack clamp cutVer to.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //SYNC CSLoginDemandListRsp 需求列表
    [Serializable]
    public class CSLoginDemandListRsp : ProtoBase
    {
        /// <summary>
        /// Same count-then-elements layout as the order list. pack loops on this field, so it must
        /// not exceed astDemandList.Count when sending.
        /// </summary>
        public Int32 iDemandListRef;
        /// <summary>
        /// Demand entries; unpack clears the list and rebuilds it from the buffer.
        /// </summary>
        public List<DemandUnit> astDemandList = new List<DemandUnit>();
        /// <summary>
        /// A single UInt32 placed after all demand elements.
        /// </summary>
        public UInt32 uiNextUpdateTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iDemandListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            // With iDemandListRef 0 the message is just the count followed by the update time.
            for (int i = 0; i < iDemandListRef; i++)
            {
                // Each DemandUnit gets the clamped version and writes inline; the first failing
                // element ends the encode.
                eRet = astDemandList[i].pack(dstBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eRet)
                {
                    return eRet;
                }
            }
            eRet = dstBuf.WriteUInt32(uiNextUpdateTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }


            // iDemandListRef is replaced here, before any element is read, so it can be larger
            // than the list if decoding fails part way.
            eRet = srcBuf.ReadInt32(ref iDemandListRef);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            // Clear keeps repeated decodes into one instance from mixing old and new demands.
            astDemandList.Clear();
            for (int i = 0; i < iDemandListRef; i++)
            {
                // The new DemandUnit must be in the list before unpack so that astDemandList[i]
                // refers to it.
                astDemandList.Add(new DemandUnit());
                eRet = astDemandList[i].unpack(srcBuf, cutVer);
                if (DrError.ErrorType.DR_NO_ERROR != eRet)
                {
                    return eRet;
                }
            }
            // The update time is reached only if every demand element decoded.
            eRet = srcBuf.ReadUInt32(ref uiNextUpdateTime);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Per-class version pair; only CURRVERSION feeds the cutVer clamp.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //SYNC CSLoginTaskListRsp 任务列表
    [Serializable]
    public class CSLoginTaskListRsp : ProtoBase
    {
        /// <summary>
        /// All content lives in TaskMgr, so this message's bytes are exactly what TaskMgr writes,
        /// with no header of its own.
        /// </summary>
        public TaskMgr sttaskMgr = new TaskMgr();

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = sttaskMgr.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = sttaskMgr.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair local to this message, used only to bound cutVer before it is passed to
        /// TaskMgr.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //SYNC CSLoginChargeListRsp 充值列表
    [Serializable]
    public class CSLoginChargeListRsp : ProtoBase
    {
        /// <summary>
        /// Charge records are encoded wholly by ChargeMgr; this wrapper adds no bytes of its own.
        /// </summary>
        public ChargeMgr stChargeHistories = new ChargeMgr();

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = stChargeHistories.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = stChargeHistories.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this message; CURRVERSION caps the cutVer handed to ChargeMgr.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //SYNC CSLoginEnterGameRsp 登录整合
    [Serializable]
    public class CSLoginEnterGameRsp : ProtoBase
    {
        /// <summary>
        /// The only field on the wire; the message is a single Int32 that pack and unpack copy as
        /// is.
        /// </summary>
        public Int32 iNull;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iNull);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iNull);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this message; it only bounds cutVer.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //TCP CSNotifyRsp 登录完成标志：gs响应时间同步、主人升级
    [Serializable]
    public class CSNotifyRsp : ProtoBase
    {
        /// <summary>
        /// Single Int32 result, copied to and from the buffer without any check on its value.
        /// </summary>
        public Int32 iResult;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iResult);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iResult);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair local to this message.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //TCP CSRpcNotifyRsp gs等登陆中rpc操作通知
    [Serializable]
    public class CSRpcNotifyRsp : ProtoBase
    {
        /// <summary>
        /// Single Int32 field, copied unchanged in both directions.
        /// </summary>
        public Int32 iKey;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iKey);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iKey);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this message, used only in the cutVer clamp.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    //TCP CSAutoResponsePacketRsp 服务器自动回包
    [Serializable]
    public class CSAutoResponsePacketRsp : ProtoBase
    {
        /// <summary>
        /// The single Int32 this message carries.
        /// </summary>
        public Int32 iMsgIDSour;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iMsgIDSour);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iMsgIDSour);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this message; only CURRVERSION is read.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 建造建筑物
    [Serializable]
    public class CSBuildingBuildReq : ProtoBase
    {
        /// <summary>
        /// Three Int32 fields sent in declared order: iUidBuilding, then iX, then iY. unpack must
        /// read them in the same order.
        /// </summary>
        public Int32 iUidBuilding;
        public Int32 iX;
        public Int32 iY;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteInt32(iX);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteInt32(iY);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadInt32(ref iX);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadInt32(ref iY);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this message.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 建造建筑物,有返回
    [Serializable]
    public class CSBuildingBuildRsp : ProtoBase
    {
        /// <summary>
        /// Wire order is iIsBuilding, the nested MapBuilding, then iIsSuccess. iIsSuccess can only
        /// be found after MapBuilding has consumed its own bytes.
        /// </summary>
        public Int32 iIsBuilding;
        /// <summary>
        /// Created by the field initializer and reused by unpack, which decodes into this same
        /// object.
        /// </summary>
        public MapBuilding stInfo = new MapBuilding();
        public Int32 iIsSuccess;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iIsBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            // stInfo is encoded between the two Int32 values with the same clamped version.
            eRet = stInfo.pack(dstBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }


            // Written last, so it follows whatever length MapBuilding produced.
            eRet = dstBuf.WriteInt32(iIsSuccess);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iIsBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            // Decodes into the existing stInfo. If MapBuilding.unpack fails, iIsSuccess keeps its
            // previous value.
            eRet = stInfo.unpack(srcBuf, cutVer);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }


            // Only reached after MapBuilding decoded cleanly, so the reader is positioned past its
            // bytes.
            eRet = srcBuf.ReadInt32(ref iIsSuccess);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this reply; CURRVERSION caps the cutVer given to MapBuilding.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 回收建造建筑物
    [Serializable]
    public class CSBuildingRecycleReq : ProtoBase
    {
        /// <summary>
        /// The request body is this one Int32.
        /// </summary>
        public Int32 iUidBuilding;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this request.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 回收建造建筑物回包
    [Serializable]
    public class CSBuildingRecycleRsp : ProtoBase
    {
        /// <summary>
        /// Same layout as the recycle request: a single Int32 that unpack copies back unchanged.
        /// </summary>
        public Int32 iUidBuilding;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this reply.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 移动建筑物
    [Serializable]
    public class CSBuildingMoveReq : ProtoBase
    {
        /// <summary>
        /// Same three-field layout as the build request: iUidBuilding, iX, iY, in that order.
        /// </summary>
        public Int32 iUidBuilding;
        public Int32 iX;
        public Int32 iY;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteInt32(iX);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteInt32(iY);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadInt32(ref iX);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadInt32(ref iY);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this request.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 移动建筑物回包
    [Serializable]
    public class CSBuildingMoveRsp : ProtoBase
    {
        /// <summary>
        /// The reply uses the request's layout, so the same three Int32 values in the same order
        /// decode with either class.
        /// </summary>
        public Int32 iUidBuilding;
        public Int32 iX;
        public Int32 iY;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteInt32(iX);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = dstBuf.WriteInt32(iY);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadInt32(ref iX);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }
            eRet = srcBuf.ReadInt32(ref iY);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this reply.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
    /// @brief 升级建筑物
    [Serializable]
    public class CSBuildingUpLevelReq : ProtoBase
    {
        /// <summary>
        /// Single Int32 body, laid out like the recycle messages.
        /// </summary>
        public Int32 iUidBuilding;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrError.ErrorType construct()
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrWriteBuf wbuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType eRet = this.pack(wbuf, cutVer);
            usedSize = wbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = dstBuf.WriteInt32(iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer = 0)
        {
            DrReadBuf rbuf = new DrReadBuf(buffer, size);
            DrError.ErrorType eRet = this.unpack(rbuf, cutVer);
            usedSize = rbuf.GetUsedSize();
            return eRet;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
        {
            DrError.ErrorType eRet = DrError.ErrorType.DR_NO_ERROR;

            if ((0 == cutVer) || ((UInt32) VERSION.CURRVERSION < cutVer))
            {
                cutVer = (UInt32) VERSION.CURRVERSION;
            }

            eRet = srcBuf.ReadInt32(ref iUidBuilding);
            if (DrError.ErrorType.DR_NO_ERROR != eRet)
            {
                return eRet;
            }

            return eRet;
        }

        /// <summary>
        /// Version pair for this request; only CURRVERSION is read, to bound cutVer.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,                /// 初始版本号
            CURRVERSION = 1                 /// 当前版本号
        }
    }
}
