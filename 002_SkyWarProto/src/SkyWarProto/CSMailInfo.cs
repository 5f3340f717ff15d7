/*
 * Converts one mail record between its fields and a byte stream, writing through DrWriteBuf in
 * pack and reading back through DrReadBuf in unpack in exactly the same field order. Scalars go
 * out as 32-bit integers and the title and body as length-limited strings. The three variable
 * parts (params, reward items, raw data) are each sent as a signed count followed by that many
 * elements, and nested CSMailParam and GoodInfo objects pack themselves into the same buffer.
 * Every step returns a DrError code, and the first code other than DR_NO_ERROR stops the walk and
 * is returned to the caller unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSMailInfo : ProtoBase
    {
        /// <summary>
        /// Only CURRVERSION is used, to clamp cutVer in pack and unpack. With it at 1, version 1 is
        /// the only value that nested pack and unpack calls ever receive from here.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public uint uimail_id;
        public uint uifromid;
        public uint uitoid;
        public uint uitype;
        public string sztitle = string.Empty;
        public string szcontent = string.Empty;
        public uint uitextid;
        /// <summary>
        /// Written ahead of the params and used as pack's loop bound, so it must not exceed
        /// astparams.Count or indexing throws, and list entries past it are not sent. unpack sets
        /// it from the stream and rebuilds astparams to that length unless a read fails partway.
        /// </summary>
        public int iparamsRef;
        public List<CSMailParam> astparams = new List<CSMailParam>();
        public uint uiisreaded;
        public uint uisendtime;
        /// <summary>
        /// Follows the same count-then-elements rule as iparamsRef, applied to astrewarditems.
        /// </summary>
        public int irewarditemsRef;
        public List<GoodInfo> astrewarditems = new List<GoodInfo>();
        /// <summary>
        /// Follows the same rule for acdata, whose elements go out as one signed byte each.
        /// </summary>
        public int idataRef;
        public List<sbyte> acdata = new List<sbyte>();

        public CSMailInfo()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Wraps the raw array in a DrWriteBuf limited to size, runs the stream pack, and reports
        /// the bytes consumed through usedSize. usedSize is set even when an error code comes back,
        /// so the caller can see how far writing got.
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

            // A cutVer of 0 means current, and any cutVer above CURRVERSION is clamped down. With
            // CURRVERSION at 1, both 0 and 5 become 1, and 1 stays 1.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteUInt32(uimail_id);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uifromid);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uitoid);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uitype);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // The 12 passed here must stay equal to the 12 that unpack passes to ReadString for
            // the title. The same pairing holds for the 2048 used for szcontent.
            err = dstBuf.WriteString(sztitle, 12);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteString(szcontent, 2048);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uitextid);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(iparamsRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // A zero or negative count writes no elements. The count itself was still written
            // above, so the reader sees the same value.
            for (int i = 0; i < iparamsRef; ++i)
            {
                err = astparams[i].pack(dstBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            err = dstBuf.WriteUInt32(uiisreaded);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uisendtime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(irewarditemsRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            for (int i = 0; i < irewarditemsRef; ++i)
            {
                err = astrewarditems[i].pack(dstBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            err = dstBuf.WriteInt32(idataRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // Each data byte is written by a separate WriteInt8 call, so an error partway leaves
            // the earlier bytes already in the buffer.
            for (int i = 0; i < idataRef; ++i)
            {
                err = dstBuf.WriteInt8(acdata[i]);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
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

        /// <summary>
        /// Reads the fields in the order pack wrote them and overwrites this object's values in
        /// place. On an error return, fields read before the failure hold their new values and
        /// later fields keep their old ones.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = srcBuf.ReadUInt32(ref uimail_id);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uifromid);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uitoid);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uitype);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadString(ref sztitle, 12);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadString(ref szcontent, 2048);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uitextid);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref iparamsRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // Clearing before refilling lets one instance be unpacked repeatedly without entries
            // from an earlier message piling up.
            astparams.Clear();

            for (int i = 0; i < iparamsRef; ++i)
            {
                // Each element is created empty and then filled by its own unpack from the shared
                // buffer. If that unpack fails, the half-filled element stays in the list.
                astparams.Add(new CSMailParam());

                err = astparams[i].unpack(srcBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            err = srcBuf.ReadUInt32(ref uiisreaded);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uisendtime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref irewarditemsRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            astrewarditems.Clear();

            for (int i = 0; i < irewarditemsRef; ++i)
            {
                astrewarditems.Add(new GoodInfo());

                err = astrewarditems[i].unpack(srcBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            err = srcBuf.ReadInt32(ref idataRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            acdata.Clear();

            for (int i = 0; i < idataRef; ++i)
            {
                // A placeholder slot is added so that index i exists, and it is then overwritten
                // with the byte read. The assignment happens before the error check, so a failed
                // read still leaves a slot at i.
                acdata.Add((sbyte)0);

                sbyte szacdata = 0;

                err = srcBuf.ReadInt8(ref szacdata);

                acdata[i] = szacdata;

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            return err;
        }
    }

}
