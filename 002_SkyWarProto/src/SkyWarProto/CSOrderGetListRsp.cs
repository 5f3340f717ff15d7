/*
 * Serializes an order-list response as a signed count, that many OrderUnit entries each packing or
 * unpacking itself into the shared buffer, and then three 32-bit unsigned values. pack and unpack
 * walk the fields in the same order and stop at the first DrError code that is not DR_NO_ERROR,
 * returning it unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSOrderGetListRsp : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        /// <summary>
        /// Written ahead of the entries and used as pack's loop bound, so it must not exceed
        /// astOrderList.Count, and entries beyond it are not sent. unpack sets it from the stream.
        /// </summary>
        public int iOrderListRef;
        public List<OrderUnit> astOrderList = new List<OrderUnit>();
        public uint uiNextNewOrderTime;
        public uint uiNextSubmitTime;
        public uint uiNextRefreshTime;

        public CSOrderGetListRsp()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Wraps the array in a DrWriteBuf with the given size, delegates to the stream pack, and
        /// sets usedSize from the buffer whether or not an error came back.
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType err = pack(dstBuf, cutVer);

            usedSize = dstBuf.GetUsedSize();

            return err;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            // A cutVer of 0, or any value above CURRVERSION, becomes CURRVERSION, which is 1 here.
            // The result is passed on to each OrderUnit.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteInt32(iOrderListRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // A count of 0 or below writes no entries, leaving just the count ahead of the three
            // trailing values.
            for (int i = 0; i < iOrderListRef; ++i)
            {
                err = astOrderList[i].pack(dstBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            err = dstBuf.WriteUInt32(uiNextNewOrderTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uiNextSubmitTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uiNextRefreshTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType err = unpack(srcBuf, cutVer);

            usedSize = srcBuf.GetUsedSize();

            return err;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = srcBuf.ReadInt32(ref iOrderListRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // The list is cleared so a reused response holds only this message's entries. Entries
            // are appended one at a time and filled in place, so a failure leaves the partly read
            // entry at the end of the list.
            astOrderList.Clear();

            for (int i = 0; i < iOrderListRef; ++i)
            {
                astOrderList.Add(new OrderUnit());

                err = astOrderList[i].unpack(srcBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            // These three values are read after the whole list, so a failure inside the list
            // returns before them and they keep their previous values.
            err = srcBuf.ReadUInt32(ref uiNextNewOrderTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uiNextSubmitTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uiNextRefreshTime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }

}
