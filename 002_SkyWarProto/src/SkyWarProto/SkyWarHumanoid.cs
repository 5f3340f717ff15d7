/*
 * Defines wire records for charges, announcements and rank entries, each able to write its public
 * fields into a DrWriteBuf and read them back from a DrReadBuf in a fixed order. Every type has
 * two pack and two unpack overloads. The byte-array form wraps the array in a buffer, delegates to
 * the buffer form, then reports the bytes consumed through usedSize. The buffer form handles one
 * field at a time and returns at the first result other than DR_NO_ERROR. ChargeMgr and
 * AnnouncementMgr write a count followed by that many child records into the same buffer, so pack
 * and unpack must agree on field order and string limits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyWarProto {
	[Serializable]
	public class Charge : ProtoBase {
		/// <summary>
		/// Both values are 1, so any cutVer passed in is normalised to 1 before fields are handled.
		/// </summary>
		enum VERSION {
			BASEVERSION	=	1,
			CURRVERSION	=	1,
		}

		public int			iid;
		public int			inum;
		public Int16		ntimes;
		public uint			uitimestamp;

		/// <summary>
		/// Returns DR_NO_ERROR without touching any field; it does no initialisation.
		/// </summary>
		public DrError.ErrorType construct()
		{
			DrError.ErrorType		result = DrError.ErrorType.DR_NO_ERROR;

			return result;
		}


		/// <summary>
		/// size bounds the writable region. usedSize is assigned even when pack fails, so a caller
		/// can see how far the write got before the error.
		/// </summary>
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf		dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType			result = DrError.ErrorType.DR_NO_ERROR;
			// A cutVer of 0, or one above the current version, becomes CURRVERSION; for example 5
			// becomes 1. The fields below are written the same way whatever cutVer is.
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			// This order defines the wire layout: iid, inum, ntimes, uitimestamp. unpack reads
			// them in exactly this order.
			result = dstBuf.WriteInt32(iid);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteInt32(inum);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteInt16(ntimes);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteUInt32(uitimestamp);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			
			return result;
		}

		/// <summary>
		/// usedSize lets a caller step past this record when more data follows it in the same
		/// array.
		/// </summary>
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf		srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType retCode = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			// Each read stores straight into the field. A failure part-way leaves the earlier
			// fields already overwritten and the later ones holding their old values.
			result = srcBuf.ReadInt32(ref iid);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadInt32(ref inum);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadInt16(ref ntimes);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadUInt32(ref uitimestamp);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			return result;
		}
	}

	[Serializable]
	public class ChargeMgr : ProtoBase {
		enum VERSION {
			BASEVERSION	=	1,
			CURRVERSION	=	1,
		}

		/// <summary>
		/// pack loops up to this count, not astChargeList.Count, so before packing it must not
		/// exceed the list's length.
		/// </summary>
		public int			iChargeListRef;
		public List<Charge>	astChargeList = new List<Charge>();

		public DrError.ErrorType construct()
		{
			DrError.ErrorType		result = DrError.ErrorType.DR_NO_ERROR;

			return result;
		}


		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf		dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType			result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			// The count goes first so that unpack knows how many Charge records follow it.
			result = dstBuf.WriteInt32(iChargeListRef);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			for (int i=0; i < iChargeListRef; ++i)
             {
				// Each child gets the already normalised cutVer and appends to the same dstBuf, so
				// the records sit back to back after the count.
				result = astChargeList[i].pack(dstBuf, cutVer);
				if (result != DrError.ErrorType.DR_NO_ERROR)
					return result;
			}
			
			return result;
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf		srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType retCode = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			// The count read here overwrites iChargeListRef and drives the loop below; a count of
			// 0 or less leaves the list empty.
			result = srcBuf.ReadInt32(ref iChargeListRef);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			// Clearing first makes the list reflect only this buffer, rather than appending to
			// records from an earlier unpack.
			astChargeList.Clear();
			for (int i=0; i < iChargeListRef; ++i)
             {
				// The Charge is added before it is unpacked, so if its unpack fails it stays in
				// the list partly filled, after the records read so far.
				astChargeList.Add(new Charge());
				result = astChargeList[i].unpack(srcBuf, cutVer);
				if (result != DrError.ErrorType.DR_NO_ERROR)
					return result;
			}
			return result;
		}
	}

	[Serializable]
	public class Announcement : ProtoBase {
		enum VERSION {
			BASEVERSION	=	1,
			CURRVERSION	=	1,
		}

		/// <summary>
		/// Both strings start as string.Empty rather than null.
		/// </summary>
		public string		sztitle = string.Empty;
		public string		szbody = string.Empty;
		public int			ichannelid;

		public DrError.ErrorType construct()
		{
			DrError.ErrorType		result = DrError.ErrorType.DR_NO_ERROR;

			return result;
		}


		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf		dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType			result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			// The wire order is ichannelid, sztitle, szbody, which differs from declaration order;
			// unpack follows the wire order.
			result = dstBuf.WriteInt32(ichannelid);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			// The limits 1024 for sztitle and 10240 for szbody are also passed to ReadString in
			// unpack; changing one side without the other breaks round-tripping.
			result = dstBuf.WriteString(sztitle, 1024);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteString(szbody, 10240);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			
			return result;
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf		srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType retCode = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			result = srcBuf.ReadInt32(ref ichannelid);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			// Reads use the same limits as pack, 1024 then 10240, in the same title-then-body
			// order.
			result = srcBuf.ReadString(ref sztitle, 1024);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadString(ref szbody, 10240);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			return result;
		}
	}

	[Serializable]
	public class AnnouncementMgr : ProtoBase {
		enum VERSION {
			BASEVERSION	=	1,
			CURRVERSION	=	1,
		}

		/// <summary>
		/// Like iChargeListRef, pack loops up to this value, so it must not exceed
		/// astAnnouncementMgr.Count before packing.
		/// </summary>
		public int			iAnnouncementMgrRef;
		public List<Announcement>	astAnnouncementMgr = new List<Announcement>();

		public DrError.ErrorType construct()
		{
			DrError.ErrorType		result = DrError.ErrorType.DR_NO_ERROR;

			return result;
		}


		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf		dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType			result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			// The count is written before the Announcement records so that unpack can size its
			// loop.
			result = dstBuf.WriteInt32(iAnnouncementMgrRef);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			for (int i=0; i < iAnnouncementMgrRef; ++i)
             {
				result = astAnnouncementMgr[i].pack(dstBuf, cutVer);
				if (result != DrError.ErrorType.DR_NO_ERROR)
					return result;
			}
			
			return result;
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf		srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType retCode = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			result = srcBuf.ReadInt32(ref iAnnouncementMgrRef);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			// Clearing first drops any announcements from an earlier unpack. On failure the list
			// keeps those already read, plus the one that failed partway.
			astAnnouncementMgr.Clear();
			for (int i=0; i < iAnnouncementMgrRef; ++i)
             {
				astAnnouncementMgr.Add(new Announcement());
				result = astAnnouncementMgr[i].unpack(srcBuf, cutVer);
				if (result != DrError.ErrorType.DR_NO_ERROR)
					return result;
			}
			return result;
		}
	}

	[Serializable]
	public class RankUnit : ProtoBase {
		enum VERSION {
			BASEVERSION	=	1,
			CURRVERSION	=	1,
		}

		/// <summary>
		/// The wire order is uiUid, iRankIdx, szName, iLevel, iValue, the same as declaration
		/// order.
		/// </summary>
		public uint			uiUid;
		public int			iRankIdx;
		public string		szName = string.Empty;
		public int			iLevel;
		public int			iValue;

		public DrError.ErrorType construct()
		{
			DrError.ErrorType		result = DrError.ErrorType.DR_NO_ERROR;

			return result;
		}


		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf		dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType			result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			result = dstBuf.WriteUInt32(uiUid);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteInt32(iRankIdx);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			// The name limit of 32 must match the value ReadString gets in unpack.
			result = dstBuf.WriteString(szName, 32);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteInt32(iLevel);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = dstBuf.WriteInt32(iValue);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			
			return result;
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf		srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType retCode = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
			if (cutVer == 0 || 1 < cutVer)
				cutVer = (uint) VERSION.CURRVERSION;

			result = srcBuf.ReadUInt32(ref uiUid);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadInt32(ref iRankIdx);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			// Reading szName with limit 32 mirrors pack; fields after it are read only if the
			// string read succeeds.
			result = srcBuf.ReadString(ref szName, 32);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadInt32(ref iLevel);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			result = srcBuf.ReadInt32(ref iValue);
			if (result != DrError.ErrorType.DR_NO_ERROR)
				return result;
			return result;
		}
	}
}
