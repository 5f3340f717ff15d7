/*
 * Defines mail wire types that share one scheme. Each pack writes its fields in a fixed order
 * through DrWriteBuf, each unpack reads them back in that order through DrReadBuf, and both return
 * the first DrError code that is not DR_NO_ERROR. CSMailParam holds one length-limited string and
 * is embedded as a counted list inside CSMailBriefInfo. CSMailContent encodes two 32-bit ids
 * followed by the complete encodings of a CSMailBriefInfo and then a CSMailExtraInfo. Every
 * variable-length part is a signed count followed by that many elements, and every byte[] overload
 * wraps the array in a buffer object and reports the bytes used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyWarProto
{
    [System.Serializable]
    public class CSMailParam : ProtoBase
    {
        /// <summary>
        /// pack and unpack clamp any cutVer of 0 or above 1 to CURRVERSION, which is 1, and nothing
        /// in this class reads cutVer after that.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public string szparam = string.Empty;

        public CSMailParam()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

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

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // The 64 here must match the 64 that unpack passes to ReadString for this field.
            err = dstBuf.WriteString(szparam, 64);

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

        /// <summary>
        /// Reads the one string back into szparam. Classes that hold lists of params create a fresh
        /// instance for each element before calling this.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = srcBuf.ReadString(ref szparam, 64);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }

    /// <summary>
    /// Holds a mail summary: ids, flags and times as 32-bit values, several length-limited strings,
    /// a counted list of CSMailParam, and trailing signed integers, all in one order that pack and
    /// unpack share.
    /// </summary>
    [System.Serializable]
    public class CSMailBriefInfo : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public uint uimail_id;
        public uint uitype;
        public uint uisendtime;
        public uint uiisreaded;
        /// <summary>
        /// Sent as a signed 32-bit value while the fields around it are unsigned, so its Write and
        /// Read calls must both stay Int32.
        /// </summary>
        public int ihasattach;
        public uint uiisextracted;
        public string sztitle = string.Empty;
        public string szabbcontent = string.Empty;
        public uint uitextid;
        /// <summary>
        /// Sent ahead of the params. pack loops up to this count over astparams, so it must not
        /// exceed astparams.Count, and entries past it are left out. unpack sets it from the
        /// stream.
        /// </summary>
        public int iparamsRef;
        public List<CSMailParam> astparams = new List<CSMailParam>();
        public string szsender = string.Empty;
        public int ienmyHeadID;
        public string szenemy = string.Empty;
        public int iresult;
        public int ibattype;

        public CSMailBriefInfo()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Wraps buffer in a DrWriteBuf of the given size, delegates to the stream pack, and sets
        /// usedSize from it even on failure.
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

            // A cutVer of 0, or any value above 1, becomes 1, which is then given to each nested
            // CSMailParam.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteUInt32(uimail_id);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uitype);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uisendtime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uiisreaded);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(ihasattach);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteUInt32(uiisextracted);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // String limits in this method are 12 for sztitle, 30 for szabbcontent and 32 for
            // szsender and szenemy. unpack passes the same four numbers and must keep doing so.
            err = dstBuf.WriteString(sztitle, 12);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteString(szabbcontent, 30);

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

            // A count of 0 or less writes only the count. Otherwise each param writes its own
            // string into the same buffer.
            for (int i = 0; i < iparamsRef; ++i)
            {
                err = astparams[i].pack(dstBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            // szsender follows the params list, so its position in the stream shifts with how many
            // params were written before it.
            err = dstBuf.WriteString(szsender, 32);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(ienmyHeadID);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteString(szenemy, 32);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(iresult);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(ibattype);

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

        /// <summary>
        /// Mirrors pack: every read overwrites the matching field, and an early error return leaves
        /// all later fields with their previous values.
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

            err = srcBuf.ReadUInt32(ref uitype);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uisendtime);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uiisreaded);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref ihasattach);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadUInt32(ref uiisextracted);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadString(ref sztitle, 12);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadString(ref szabbcontent, 30);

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

            // Cleared first so a reused instance does not keep params from an earlier message.
            astparams.Clear();

            for (int i = 0; i < iparamsRef; ++i)
            {
                // A new CSMailParam is appended and then filled. On failure the partly read
                // element stays in the list, while iparamsRef still holds the full count read from
                // the stream.
                astparams.Add(new CSMailParam());

                err = astparams[i].unpack(srcBuf, cutVer);

                if (err != DrError.ErrorType.DR_NO_ERROR)
                {
                    return err;
                }
            }

            err = srcBuf.ReadString(ref szsender, 32);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref ienmyHeadID);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadString(ref szenemy, 32);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref iresult);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref ibattype);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }

    /// <summary>
    /// Holds the rest of a mail: a body string with limit 2048, a counted list of GoodInfo, and a
    /// counted run of signed bytes, written and read in that order.
    /// </summary>
    [System.Serializable]
    public class CSMailExtraInfo : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public string szcontent = string.Empty;
        /// <summary>
        /// Count sent ahead of astrewarditems. pack uses it as the loop bound, so it must not
        /// exceed the list's length.
        /// </summary>
        public int irewarditemsRef;
        public List<GoodInfo> astrewarditems = new List<GoodInfo>();
        /// <summary>
        /// Count sent ahead of acdata, with one signed byte per element; the same bound rule
        /// applies.
        /// </summary>
        public int idataRef;
        public List<sbyte> acdata = new List<sbyte>();

        public CSMailExtraInfo()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Wraps buffer in a DrWriteBuf, delegates to the stream pack, and reports usedSize even
        /// after an error.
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

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = dstBuf.WriteString(szcontent, 2048);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = dstBuf.WriteInt32(irewarditemsRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // Each GoodInfo writes itself into the same buffer, and the first failing element
            // stops the rest, including the data bytes.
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

            // Bytes go out one WriteInt8 call at a time, so a three-element acdata makes three
            // calls after its count.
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

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            err = srcBuf.ReadString(ref szcontent, 2048);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = srcBuf.ReadInt32(ref irewarditemsRef);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            // Both lists are cleared right after their counts are read, so a reused instance holds
            // only this message's rewards and data.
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
                // A zero placeholder makes index i valid. The byte read is stored there before the
                // error check, so a failed read still leaves a slot at i.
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

    /// <summary>
    /// Holds a full mail as two 32-bit ids followed by a CSMailBriefInfo and a CSMailExtraInfo,
    /// each of which packs and unpacks itself into the same buffer in that order.
    /// </summary>
    [System.Serializable]
    public class CSMailContent : ProtoBase
    {
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

        public uint uifromid;
        public uint uitoid;
        /// <summary>
        /// Both parts are created at declaration, and unpack fills these instances in place instead
        /// of replacing them.
        /// </summary>
        public CSMailBriefInfo stbrief = new CSMailBriefInfo();
        public CSMailExtraInfo stextra = new CSMailExtraInfo();

        public CSMailContent()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType err = DrError.ErrorType.DR_NO_ERROR;
            return err;
        }

        /// <summary>
        /// Uses the same wrapper pattern: a DrWriteBuf over buffer and size, the stream pack, then
        /// usedSize from the buffer regardless of the result.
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

            // The clamped cutVer (0 or anything above 1 becomes 1) is handed to both nested parts,
            // so brief and extra are encoded with the same version value.
            if (cutVer == 0 || (uint)VERSION.CURRVERSION < cutVer)
            {
                cutVer = (uint)VERSION.CURRVERSION;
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

            // The brief must come before the extra part. unpack reads them in this order, and
            // swapping only one side would decode the brief's bytes as the extra part.
            err = stbrief.pack(dstBuf, cutVer);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = stextra.pack(dstBuf, cutVer);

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

            // A failure in the brief returns before the extra part is read, leaving stextra with
            // its previous contents.
            err = stbrief.unpack(srcBuf, cutVer);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            err = stextra.unpack(srcBuf, cutVer);

            if (err != DrError.ErrorType.DR_NO_ERROR)
            {
                return err;
            }

            return err;
        }
    }
}
