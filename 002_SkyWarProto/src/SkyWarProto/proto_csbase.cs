/*
 * Defines wire records whose pack methods append their fields, in declaration order, to a
 * DrWriteBuf, and whose unpack methods read them back in the same order from a DrReadBuf. Each
 * byte-array overload of pack or unpack wraps the caller's array in a buffer, delegates to the
 * buffer overload, and reports the bytes used through usedSize. Composite types call pack or
 * unpack on their nested records and pass on the already clamped cutVer. Lists travel as an Int32
 * count followed by that many elements. Every step returns the first non-success DrError code at
 * once, so the remaining fields are neither written nor read.
 */
namespace SkyWarProto
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Has no fields, so its pack and unpack write or read no bytes; they only clamp cutVer and
	/// then return success.
	/// </summary>
	[Serializable]
	public class CSChargeItemReq : ProtoBase
	{
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so no field in this layout depends on the
		/// version, and cutVer does not change the bytes produced.
		/// </summary>
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public CSChargeItemReq(){
		}

		/// <summary>
		/// Does no work and always returns DR_NO_ERROR; the field initialisers already set the
		/// defaults.
		/// </summary>
		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		/// <summary>
		/// Wraps buffer and size in a new DrWriteBuf, packs into it, then copies the buffer's used
		/// size into usedSize. usedSize is set even when packing fails, so after an error it shows
		/// how far writing got rather than the size of a complete record.
		/// </summary>
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		/// <summary>
		/// Clamps cutVer and then writes this type's fields; there are none, so nothing is written
		/// and the result is success.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			// A cutVer of 0 means the newest layout, and any value above CURRVERSION is lowered to
			// it: 0 becomes 1, 7 becomes 1, and 1 stays 1. Comparing the int cast of the enum with
			// a uint widens both sides to long, so a very large cutVer is still caught.
			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}


			return rc;
		}
		/// <summary>
		/// Mirrors the byte-array pack: it wraps buffer in a DrReadBuf, unpacks, and reports in
		/// usedSize how much was consumed, including after a failure partway through.
		/// </summary>
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		/// <summary>
		/// Reads nothing for this type, so any bytes in srcBuf are left for the caller.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}


			return rc;
		}
	}

	/// <summary>
	/// Holds a Charge record followed by a GoodInfo record; the byte layout is the two nested
	/// layouts back to back, with no length or tag between them.
	/// </summary>
	[Serializable]
	public class CSChargeItemRsp : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// Both nested records are created by their initialisers; if a caller replaces one with
		/// null, pack or unpack throws NullReferenceException when it reaches it.
		/// </summary>
		public Charge stItem = new Charge();
		public GoodInfo stGood = new GoodInfo();

		public CSChargeItemRsp(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// stItem must be packed before stGood because unpack reads them in that order;
			// swapping the order on one side only would make each record parse the other's bytes.
			rc = stItem.pack(dstBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// Runs only if stItem succeeded; after a failure here, the buffer already holds
			// stItem's complete bytes.
			rc = stGood.pack(dstBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// Unpacks into the existing instances rather than new ones; if stGood then fails,
			// stItem already holds the newly read values.
			rc = stItem.unpack(srcBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stGood.unpack(srcBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Packs a single Int32, iID, so its packed form is one WriteInt32, and unpack expects exactly
	/// that.
	/// </summary>
	[Serializable]
	public class CSGetChargeItemReq : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iID;

		public CSGetChargeItemReq(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// Written as a signed 32-bit value; any change of width or signedness here must be
			// made in unpack as well.
			rc = dstBuf.WriteInt32(iID);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// When rc is not success the method returns at once, and the caller should not rely on
			// iID.
			rc = srcBuf.ReadInt32(ref iID);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Has the same layout as CSChargeItemRsp, a Charge followed by a GoodInfo, so bytes packed by
	/// either type can be unpacked by the other.
	/// </summary>
	[Serializable]
	public class CSGetChargeItemRsp : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public Charge stItem = new Charge();
		public GoodInfo stGood = new GoodInfo();

		public CSGetChargeItemRsp(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// Nested records are packed with the same clamped cutVer, so they cannot be asked for
			// a layout newer than this one allows.
			rc = stItem.pack(dstBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stGood.pack(dstBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = stItem.unpack(srcBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stGood.unpack(srcBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Packs iRankType followed by iPageIdx, each as an Int32.
	/// </summary>
	[Serializable]
	public class CSRankListReq : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iRankType;
		public int iPageIdx;

		public CSRankListReq(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// The order matters: a reader that swapped these two would take iPageIdx as iRankType
			// without any error, because both are plain Int32 values.
			rc = dstBuf.WriteInt32(iRankType);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iPageIdx);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// Reads in the same order pack wrote, first iRankType and then iPageIdx.
			rc = srcBuf.ReadInt32(ref iRankType);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iPageIdx);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// The layout is istatus, the stRoleRank record, the Int32 count iRankListRef, then that many
	/// RankUnit records. The count is its own field, not astRankList.Count, so whoever fills the
	/// list must keep the two in step.
	/// </summary>
	[Serializable]
	public class CSRankListRsp : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// Written first, so a reader obtains istatus even when a later field fails to parse.
		/// </summary>
		public int istatus;
		public RankUnit stRoleRank = new RankUnit();
		/// <summary>
		/// Number of astRankList entries to send, or received. pack reads entries 0 through
		/// iRankListRef-1, so this must not exceed astRankList.Count, or the List indexer throws
		/// ArgumentOutOfRangeException. A smaller value sends only the leading entries: 2 with a
		/// list of 5 sends entries 0 and 1.
		/// </summary>
		public int iRankListRef;
		public List<RankUnit> astRankList = new List<RankUnit>{};

		public CSRankListRsp(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(istatus);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stRoleRank.pack(dstBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// The count goes before the elements so unpack knows how many RankUnit records follow;
			// a zero or negative count writes no elements.
			rc = dstBuf.WriteInt32(iRankListRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			for (int i=0; i<iRankListRef; i++) {
				rc = astRankList[i].pack(dstBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadInt32(ref istatus);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stRoleRank.unpack(srcBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iRankListRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// Clearing first makes the list hold only the received entries; otherwise a reused
			// instance would keep entries from an earlier unpack, and its Count would disagree
			// with iRankListRef.
			astRankList.Clear();
			for (int i=0; i<iRankListRef; i++) {
				// Each element is added before it is unpacked. If one fails, the list ends with
				// that partly read RankUnit and holds fewer entries than iRankListRef states: a
				// count of 3 that fails on the second element leaves two entries.
				astRankList.Add(new RankUnit());
				rc = astRankList[i].unpack(srcBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}


			return rc;
		}
	}

	/// <summary>
	/// Holds one unsigned uiUid, written with WriteUInt32 and read with ReadUInt32, so values above
	/// int.MaxValue keep their unsigned type on both sides.
	/// </summary>
	[Serializable]
	public class CSRankRoleInfoReq : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public uint uiUid;

		public CSRankRoleInfoReq(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteUInt32(uiUid);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadUInt32(ref uiUid);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Sends istatus as an Int32, then the nested RankRoleInfo; if reading istatus fails,
	/// stRoleInfo keeps whatever it held before.
	/// </summary>
	[Serializable]
	public class CSRankRoleInfoRsp : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int istatus;
		public RankRoleInfo stRoleInfo = new RankRoleInfo();

		public CSRankRoleInfoRsp(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(istatus);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stRoleInfo.pack(dstBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// istatus is read before stRoleInfo, matching the order pack wrote them.
			rc = srcBuf.ReadInt32(ref istatus);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = stRoleInfo.unpack(srcBuf, cutVer);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Inside namespace SkyWarProto, this class takes precedence over System.Object for the
	/// unqualified name Object, so code here that means the .NET base type must write object or
	/// System.Object. The class packs five Int32 fields in declaration order: iID, iLevel, iPosX,
	/// iPosY, iUpgradeTime.
	/// </summary>
	[Serializable]
	public class Object : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iID;
		public int iLevel;
		public int iPosX;
		public int iPosY;
		public int iUpgradeTime;

		public Object(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// The five writes follow field declaration order; a new field must be added at the
			// same position in both pack and unpack.
			rc = dstBuf.WriteInt32(iID);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iLevel);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iPosX);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iPosY);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iUpgradeTime);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// Reads the five Int32 values in the order they were written; a failure stops at that
			// field and leaves the later fields as they were.
			rc = srcBuf.ReadInt32(ref iID);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iLevel);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iPosX);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iPosY);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iUpgradeTime);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Pairs two Int32 values, iIDPro then iValInt; ProList packs a list of these before its
	/// ProString list.
	/// </summary>
	[Serializable]
	public class ProInt : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iIDPro;
		public int iValInt;

		public ProInt(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(iIDPro);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iValInt);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadInt32(ref iIDPro);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iValInt);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Pairs an Int32 iIDPro with a string; ProList packs a list of these after its ProInt list.
	/// </summary>
	[Serializable]
	public class ProString : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iIDPro;
		/// <summary>
		/// Starts as string.Empty, not null, so packing a new instance passes WriteString an empty
		/// string.
		/// </summary>
		public string szValStr = string.Empty;

		public ProString(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(iIDPro);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// The 32 given here must match the 32 given to ReadString in unpack, because both
			// calls take it as part of this field's format.
			rc = dstBuf.WriteString(szValStr, 32);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadInt32(ref iIDPro);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadString(ref szValStr, 32);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Carries two independent lists, each preceded by its own count: iProIntRef and that many
	/// ProInt records, then iProStringRef and that many ProString records. With both lists empty,
	/// it packs as two zero counts.
	/// </summary>
	[Serializable]
	public class ProList : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// When packing, this must not exceed astProInt.Count, and iProStringRef must likewise not
		/// exceed astProString.Count.
		/// </summary>
		public int iProIntRef;
		public List<ProInt> astProInt = new List<ProInt>{};
		public int iProStringRef;
		public List<ProString> astProString = new List<ProString>{};

		public ProList(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(iProIntRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			for (int i=0; i<iProIntRef; i++) {
				// Each ProInt is packed with the clamped cutVer, and the first failing element
				// ends the whole pack before the string list's count is written.
				rc = astProInt[i].pack(dstBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}
			rc = dstBuf.WriteInt32(iProStringRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			for (int i=0; i<iProStringRef; i++) {
				rc = astProString[i].pack(dstBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadInt32(ref iProIntRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// Each list is cleared just before its own elements are read, so a failure in the
			// ProInt loop leaves astProString holding what it had before this call.
			astProInt.Clear();
			for (int i=0; i<iProIntRef; i++) {
				astProInt.Add(new ProInt());
				rc = astProInt[i].unpack(srcBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}
			rc = srcBuf.ReadInt32(ref iProStringRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			astProString.Clear();
			for (int i=0; i<iProStringRef; i++) {
				astProString.Add(new ProString());
				// A failing ProString stays in the list as its last entry, partly read, just as in
				// the ProInt loop.
				rc = astProString[i].unpack(srcBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}


			return rc;
		}
	}

	/// <summary>
	/// Two Int32 values, ix then iy, with no header or count.
	/// </summary>
	[Serializable]
	public class BMPoint : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int ix;
		public int iy;

		public BMPoint(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(ix);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iy);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadInt32(ref ix);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iy);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// A single unsigned uiUidRole, written with WriteUInt32; it is the element type of the
	/// astPassList list in WhiteData.
	/// </summary>
	[Serializable]
	public class WhiteInfo : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public uint uiUidRole;

		public WhiteInfo(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteUInt32(uiUidRole);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadUInt32(ref uiUidRole);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;


			return rc;
		}
	}

	/// <summary>
	/// Packs iIsOpenWhite as an Int32, then the count iPassListRef, then that many WhiteInfo
	/// records. iIsOpenWhite travels as a full Int32, so any value, not only 0 or 1, passes through
	/// unchanged.
	/// </summary>
	[Serializable]
	public class WhiteData : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iIsOpenWhite;
		public int iPassListRef;
		public List<WhiteInfo> astPassList = new List<WhiteInfo>{};

		public WhiteData(){
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			return rc;
		}
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf buf = new DrWriteBuf(buffer, size);
			DrError.ErrorType rc = pack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = dstBuf.WriteInt32(iIsOpenWhite);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = dstBuf.WriteInt32(iPassListRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// Sends astPassList[0] through astPassList[iPassListRef-1]; with iPassListRef at 0, no
			// entries are written even if the list is not empty.
			for (int i=0; i<iPassListRef; i++) {
				rc = astPassList[i].pack(dstBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}


			return rc;
		}
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf buf = new DrReadBuf(buffer, size);
			DrError.ErrorType rc = unpack(buf, cutVer);
			usedSize = buf.GetUsedSize();
			return rc;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType rc = DrError.ErrorType.DR_NO_ERROR;

			if (cutVer == 0 || (int)VERSION.CURRVERSION < cutVer)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			rc = srcBuf.ReadInt32(ref iIsOpenWhite);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			rc = srcBuf.ReadInt32(ref iPassListRef);
			if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			// Because the list is cleared before reading, a received count of 0 leaves it empty,
			// whatever it held before.
			astPassList.Clear();
			for (int i=0; i<iPassListRef; i++) {
				// Each WhiteInfo is added before it is unpacked, so after a failure the list's
				// Count is one more than the number of entries read in full.
				astPassList.Add(new WhiteInfo());
				rc = astPassList[i].unpack(srcBuf, cutVer);
				if (rc != DrError.ErrorType.DR_NO_ERROR) return rc;
			}


			return rc;
		}
	}

}
