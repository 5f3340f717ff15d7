#pragma warning disable 0162
using System;
using System.Collections.Generic;
using SkyWarProto;
namespace SkyWarProto
{
	/// <summary>
	/// Holds a counted list of BuildingMakeInfo records. The count field, not the list's own
	/// length, decides how many records are written and read.
	/// </summary>
	[Serializable]
	public class BuildingMakeInfoMgr : ProtoBase
	{
		/// <summary>
		/// Both bounds are 1, so every cutVer passed in becomes 1 after clamping and is handed on
		/// unchanged to each nested record.
		/// </summary>
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// Element count sent ahead of the list. When packing it must not exceed
		/// astBuildingMakeInfoList.Count, because pack indexes the list from 0 up to this value and
		/// the List indexer throws past its end.
		/// </summary>
		public int iBuildingMakeInfoListRef;
		public List<BuildingMakeInfo> astBuildingMakeInfoList = new List<BuildingMakeInfo>();

		// construct
		public DrError.ErrorType construct()
		{
			// Does no setup, since the field initializers already create an empty list; it only
			// reports success.
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			// Wraps the caller's array, limited to size bytes, in a new write cursor that starts
			// at the front of the array.
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			// usedSize is set even when packing failed, so it then tells how far the write got
			// before it stopped.
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			// A cutVer of 0 means no limit, and anything above the current version is clamped
			// down: cutVer 5 becomes 1, and cutVer 1 stays 1.
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			// The count goes out first so that unpack knows how many records follow it.
			iRet = dstBuf.WriteInt32(iBuildingMakeInfoListRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Each record is packed into the same dstBuf, so the records lie back to back after
			// the count; a count of 0 writes only the count itself.
			for(int j = 0; j < iBuildingMakeInfoListRef; j ++)
			{
				iRet = astBuildingMakeInfoList[j].pack(dstBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			// Read-side twin of the byte-array pack: a new read cursor over the first size bytes
			// of buffer.
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			// The count field is overwritten before any record is read, so if a later record fails
			// the object holds the new count beside a shorter list.
			iRet = srcBuf.ReadInt32(ref iBuildingMakeInfoListRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Old entries are dropped so the list mirrors the stream. A negative count skips the
			// loop, leaving the list empty while the field keeps the negative value.
			astBuildingMakeInfoList.Clear();
			// A fresh record is appended before being filled, so if its unpack fails the list
			// keeps that partly filled record at index j.
			for(int j = 0; j < iBuildingMakeInfoListRef; j ++)
			{				astBuildingMakeInfoList.Add(new BuildingMakeInfo());
				iRet = astBuildingMakeInfoList[j].unpack(srcBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Flat record of twelve scalar fields, nine Int32 and three UInt32, with no lists or nested
	/// records, so it always writes twelve values.
	/// </summary>
	[Serializable]
	public class HeroInfo : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iUidHero;
		public int iCfgID;
		public int iLevel;
		public int iStarLevel;
		public int iHP;
		public int iHPMax;
		public UInt32 uiTimeLastRefreshHP;
		public UInt32 uiTimeHPBadlyWounded;
		public int iVIT;
		public UInt32 uiTimeLastRefreshVIT;
		public int iExp;
		public int iDemandRate;

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			// The order of these writes is the wire layout. unpack reads the same twelve fields in
			// the same order, so any added, removed or moved field must change both methods
			// together.
			iRet = dstBuf.WriteInt32(iUidHero);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iCfgID);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iLevel);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iStarLevel);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iHP);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iHPMax);
			if (iRet != 0)
			{
				return iRet;
			}
			// The three uiTime fields use the unsigned writer, and each must stay paired with
			// ReadUInt32 at the same position in unpack.
			iRet = dstBuf.WriteUInt32(uiTimeLastRefreshHP);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteUInt32(uiTimeHPBadlyWounded);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iVIT);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteUInt32(uiTimeLastRefreshVIT);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iExp);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iDemandRate);
			if (iRet != 0)
			{
				return iRet;
			}
			// Reached only when every field was written, so it returns the last write's result.
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			// Each field is filled straight through ref, so a failure partway leaves the earlier
			// fields updated and the later ones holding their previous values.
			iRet = srcBuf.ReadInt32(ref iUidHero);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iCfgID);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iLevel);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iStarLevel);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iHP);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iHPMax);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadUInt32(ref uiTimeLastRefreshHP);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadUInt32(ref uiTimeHPBadlyWounded);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iVIT);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadUInt32(ref uiTimeLastRefreshVIT);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iExp);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iDemandRate);
			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Counted list of HeroInfo records. Example: iHeroListRef 2 packs as the count followed by two
	/// runs of twelve values, 25 values in all.
	/// </summary>
	[Serializable]
	public class HeroMgr : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// Must not exceed astHeroList.Count when packing; list entries past this count are never
		/// sent.
		/// </summary>
		public int iHeroListRef;
		public List<HeroInfo> astHeroList = new List<HeroInfo>();

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = dstBuf.WriteInt32(iHeroListRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Every HeroInfo writes the same twelve fields, so each record takes the same number
			// of writes after the count.
			for(int j = 0; j < iHeroListRef; j ++)
			{
				iRet = astHeroList[j].pack(dstBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iHeroListRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Clearing first means unpacking into a reused HeroMgr never mixes old heroes with the
			// ones just read.
			astHeroList.Clear();
			for(int j = 0; j < iHeroListRef; j ++)
			{				astHeroList.Add(new HeroInfo());
				// The new HeroInfo is already in the list when it is unpacked, so a failure leaves
				// it there partly filled.
				iRet = astHeroList[j].unpack(srcBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Two independent counted lists of Int32 values, packed one after the other. Example:
	/// iproListIntRef 2 with aiproListInt {5, 7} and iproListPerRef 0 writes the values 2, 5, 7, 0.
	/// </summary>
	[Serializable]
	public class ProSystem : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// Count for aiproListInt; in pack it must not exceed the list's length, and in unpack it
		/// sets how many values are read.
		/// </summary>
		public int iproListIntRef;
		public List<int> aiproListInt = new List<int>();
		public int iproListPerRef;
		public List<int> aiproListPer = new List<int>();

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = dstBuf.WriteInt32(iproListIntRef);
			if (iRet != 0)
			{
				return iRet;
			}
			for(int j = 0; j < iproListIntRef; j ++)
			{
				// Values are written straight from the list, so with a count of 2 and a list {5,
				// 7, 9} only 5 and 7 go out and 9 is never sent.
				iRet = dstBuf.WriteInt32(aiproListInt[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			// The second count follows the first list's last value, so unpack finds it only after
			// reading exactly iproListIntRef values.
			iRet = dstBuf.WriteInt32(iproListPerRef);
			if (iRet != 0)
			{
				return iRet;
			}
			for(int j = 0; j < iproListPerRef; j ++)
			{
				iRet = dstBuf.WriteInt32(aiproListPer[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iproListIntRef);
			if (iRet != 0)
			{
				return iRet;
			}
			aiproListInt.Clear();
			for(int j = 0; j < iproListIntRef; j ++)
			{
				// A placeholder slot is added and then filled from a local, because a List element
				// cannot be passed by ref.
				aiproListInt.Add(0);
				int tmpaiproListInt = 0;
				iRet = srcBuf.ReadInt32(ref tmpaiproListInt);
				// The slot is assigned before the error check, so when a read fails the list still
				// ends with the extra slot holding whatever the local holds after that read.
				aiproListInt[j] = tmpaiproListInt;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = srcBuf.ReadInt32(ref iproListPerRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// The second list is cleared only once the first list and the second count were read
			// without error.
			aiproListPer.Clear();
			for(int j = 0; j < iproListPerRef; j ++)
			{
				aiproListPer.Add(0);
				int tmpaiproListPer = 0;
				iRet = srcBuf.ReadInt32(ref tmpaiproListPer);
				aiproListPer[j] = tmpaiproListPer;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Record with an Int32 id, two counted Int32 lists and a counted list of nested ProSystem
	/// records, in that order on the wire.
	/// </summary>
	[Serializable]
	public class HeroInfoEx : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iUid;
		public int icurProRef;
		public List<int> aicurPro = new List<int>();
		public int imaxProRef;
		public List<int> aimaxPro = new List<int>();
		public int iproSystemRef;
		public List<ProSystem> astproSystem = new List<ProSystem>();

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			// The id leads the stream, and then each list follows as count plus elements, in the
			// declaration order of the fields.
			iRet = dstBuf.WriteInt32(iUid);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(icurProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			for(int j = 0; j < icurProRef; j ++)
			{
				iRet = dstBuf.WriteInt32(aicurPro[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = dstBuf.WriteInt32(imaxProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			for(int j = 0; j < imaxProRef; j ++)
			{
				iRet = dstBuf.WriteInt32(aimaxPro[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = dstBuf.WriteInt32(iproSystemRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Each nested ProSystem writes its own two counts and lists, so the length of this
			// part on the wire varies with their contents.
			for(int j = 0; j < iproSystemRef; j ++)
			{
				iRet = astproSystem[j].pack(dstBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iUid);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref icurProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			aicurPro.Clear();
			for(int j = 0; j < icurProRef; j ++)
			{
				// Same placeholder pattern as in ProSystem: the slot exists before the read and is
				// assigned even if the read fails.
				aicurPro.Add(0);
				int tmpaicurPro = 0;
				iRet = srcBuf.ReadInt32(ref tmpaicurPro);
				aicurPro[j] = tmpaicurPro;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = srcBuf.ReadInt32(ref imaxProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			aimaxPro.Clear();
			for(int j = 0; j < imaxProRef; j ++)
			{
				aimaxPro.Add(0);
				int tmpaimaxPro = 0;
				iRet = srcBuf.ReadInt32(ref tmpaimaxPro);
				aimaxPro[j] = tmpaimaxPro;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = srcBuf.ReadInt32(ref iproSystemRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Clearing replaces the old ProSystem objects with new ones rather than refilling
			// them.
			astproSystem.Clear();
			for(int j = 0; j < iproSystemRef; j ++)
			{				astproSystem.Add(new ProSystem());
				iRet = astproSystem[j].unpack(srcBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Counted list of HeroInfoEx records. Since each record nests ProSystem lists, the whole tree
	/// shares one cursor and one stop-at-first-error path.
	/// </summary>
	[Serializable]
	public class HeroInfoExMgr : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iHeroListRef;
		public List<HeroInfoEx> astHeroList = new List<HeroInfoEx>();

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = dstBuf.WriteInt32(iHeroListRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Every pack call down the tree receives the clamped cutVer from this level.
			for(int j = 0; j < iHeroListRef; j ++)
			{
				iRet = astHeroList[j].pack(dstBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iHeroListRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Old HeroInfoEx entries are discarded before the new ones are read.
			astHeroList.Clear();
			for(int j = 0; j < iHeroListRef; j ++)
			{				astHeroList.Add(new HeroInfoEx());
				iRet = astHeroList[j].unpack(srcBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Same layout as the first three parts of HeroInfoEx, an id and the two counted Int32 lists,
	/// with no ProSystem list after them. HeroInfoEx expects a further count after these fields, so
	/// streams of the two types are not interchangeable.
	/// </summary>
	[Serializable]
	public class HeroBMInfoEx : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iUid;
		public int icurProRef;
		public List<int> aicurPro = new List<int>();
		public int imaxProRef;
		public List<int> aimaxPro = new List<int>();

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = dstBuf.WriteInt32(iUid);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(icurProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Writes exactly icurProRef values from aicurPro, so the list must hold at least that
			// many.
			for(int j = 0; j < icurProRef; j ++)
			{
				iRet = dstBuf.WriteInt32(aicurPro[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = dstBuf.WriteInt32(imaxProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			for(int j = 0; j < imaxProRef; j ++)
			{
				iRet = dstBuf.WriteInt32(aimaxPro[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iUid);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref icurProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Old values are dropped so the list length ends equal to the count read from the
			// stream when all reads succeed.
			aicurPro.Clear();
			for(int j = 0; j < icurProRef; j ++)
			{
				aicurPro.Add(0);
				int tmpaicurPro = 0;
				iRet = srcBuf.ReadInt32(ref tmpaicurPro);
				aicurPro[j] = tmpaicurPro;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = srcBuf.ReadInt32(ref imaxProRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Reached only after every aicurPro value was read, because each element read returns
			// early on error.
			aimaxPro.Clear();
			for(int j = 0; j < imaxProRef; j ++)
			{
				aimaxPro.Add(0);
				int tmpaimaxPro = 0;
				iRet = srcBuf.ReadInt32(ref tmpaimaxPro);
				aimaxPro[j] = tmpaimaxPro;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Record made of a hero id, one nested GoodInfo and a counted list of GoodInfo rewards.
	/// </summary>
	[Serializable]
	public class DemandUnit : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iUidHero;
		/// <summary>
		/// Created up front so pack and unpack can call into it directly; unpack fills this
		/// existing object rather than replacing it.
		/// </summary>
		public GoodInfo stDemandGood = new GoodInfo();
		public int iDemandRewardsRef;
		public List<GoodInfo> astDemandRewards = new List<GoodInfo>();

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = dstBuf.WriteInt32(iUidHero);
			if (iRet != 0)
			{
				return iRet;
			}
			// The nested record writes its own fields inline, between the id and the reward count.
			iRet = stDemandGood.pack(dstBuf, cutVer);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iDemandRewardsRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Rewards are packed by index up to iDemandRewardsRef, so astDemandRewards must hold
			// at least that many entries.
			for(int j = 0; j < iDemandRewardsRef; j ++)
			{
				iRet = astDemandRewards[j].pack(dstBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iUidHero);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = stDemandGood.unpack(srcBuf, cutVer);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iDemandRewardsRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Reward entries are rebuilt from new GoodInfo objects each time, unlike stDemandGood,
			// which is reused.
			astDemandRewards.Clear();
			for(int j = 0; j < iDemandRewardsRef; j ++)
			{				astDemandRewards.Add(new GoodInfo());
				iRet = astDemandRewards[j].unpack(srcBuf, cutVer);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Two Int32 values, the hero id first and the rate second, with no lists or nested records.
	/// </summary>
	[Serializable]
	public class DemandRate : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iUidHero;
		public int iDemandRate;

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			// Same field order as in unpack; swapping these two writes would swap the values on
			// the read side.
			iRet = dstBuf.WriteInt32(iUidHero);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iDemandRate);
			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iUidHero);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iDemandRate);
			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}
	}

	/// <summary>
	/// Record with an id, a name string, a counted list of Int32 hero ids, then six more scalar
	/// fields.
	/// </summary>
	[Serializable]
	public class TroopsInfo : ProtoBase
	{
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public int iUidTroops;
		/// <summary>
		/// Initialized to string.Empty so the field is not null on a newly created record.
		/// </summary>
		public string szName = string.Empty;
		public int iUidHeroRef;
		public List<int> aiUidHero = new List<int>();
		public int ieState;
		public UInt32 uiTimeStart;
		public int iGateID;
		public int ieBMState;
		public int iBMUidArmy;
		public int iTotalPower;

		// construct
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		// pack
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType iRet = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return iRet;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = dstBuf.WriteInt32(iUidTroops);
			if (iRet != 0)
			{
				return iRet;
			}
			// The 32 is passed to both WriteString and ReadString, and the two must stay equal so
			// the writer and reader agree on the layout.
			iRet = dstBuf.WriteString(szName, 32);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iUidHeroRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// Writes iUidHeroRef ids from aiUidHero, so the list must hold at least that many.
			for(int j = 0; j < iUidHeroRef; j ++)
			{
				iRet = dstBuf.WriteInt32(aiUidHero[j]);
				if (iRet != 0)
				{
					return iRet;
				}
			}
			// ieState, uiTimeStart, iGateID, ieBMState, iBMUidArmy and iTotalPower follow the id
			// list, so their position in the stream shifts with iUidHeroRef.
			iRet = dstBuf.WriteInt32(ieState);
			if (iRet != 0)
			{
				return iRet;
			}
			// uiTimeStart is the only unsigned field here and must keep its UInt32 pairing in
			// unpack.
			iRet = dstBuf.WriteUInt32(uiTimeStart);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iGateID);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(ieBMState);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iBMUidArmy);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = dstBuf.WriteInt32(iTotalPower);
			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}

		// unpack
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer, size);
			DrError.ErrorType iRet = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return iRet;
		}
		public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION)
				cutVer = (UInt32)VERSION.CURRVERSION;
			iRet = srcBuf.ReadInt32(ref iUidTroops);
			if (iRet != 0)
			{
				return iRet;
			}
			// ReadString replaces szName through ref, with the same 32 that pack uses.
			iRet = srcBuf.ReadString(ref szName, 32);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iUidHeroRef);
			if (iRet != 0)
			{
				return iRet;
			}
			// The id list is rebuilt from the stream, using a local for each read because a List
			// element cannot be passed by ref.
			aiUidHero.Clear();
			for(int j = 0; j < iUidHeroRef; j ++)
			{
				aiUidHero.Add(0);
				int tmpaiUidHero = 0;
				iRet = srcBuf.ReadInt32(ref tmpaiUidHero);
				aiUidHero[j] = tmpaiUidHero;
				if (iRet != 0)
				{
					return iRet;
				}
			}
			iRet = srcBuf.ReadInt32(ref ieState);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadUInt32(ref uiTimeStart);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iGateID);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref ieBMState);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iBMUidArmy);
			if (iRet != 0)
			{
				return iRet;
			}
			iRet = srcBuf.ReadInt32(ref iTotalPower);
			if (iRet != 0)
			{
				return iRet;
			}
			// Returned only after all ten fields were read, so every field now holds the values
			// from the stream.
			return iRet;
		}
	}
}
