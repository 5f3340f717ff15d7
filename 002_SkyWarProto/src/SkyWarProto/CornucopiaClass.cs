/*
 * Defines message structures that serialize to and from a sequential buffer by writing or reading
 * each field in declaration order, with every list preceded by an Int32 count field. Container
 * types such as TroopsMgr, TroopsPositionMgr, HeroEquipMgr, TroopsExp and OrderUnit write their
 * count and then call each element's own pack, so a whole tree of objects flows through one shared
 * DrWriteBuf or DrReadBuf whose position advances as each nested call consumes it. Every
 * byte-array overload wraps the array in a new buffer object, delegates to the buffer overload,
 * and reports the consumed length through usedSize. The first failing read or write stops the
 * walk, and its error code is returned up through every level. Unpack must read fields in exactly
 * the order pack wrote them.
 */
using System;
using System.Collections.Generic;
namespace SkyWarProto
{
/// <summary>
/// Holds a counted list of TroopsInfo. The value of iTroopsListRef, not astTroopsList.Count,
/// decides how many entries are put in the buffer, so callers must keep the two in step before
/// packing.
/// </summary>
[Serializable]

    //部队
    public class TroopsMgr : ProtoBase
{
	public int iTroopsListRef;
	/// <summary>
	/// Starts as an empty list rather than null, so unpack can Clear and Add without a null check,
	/// and a new instance packs as a single zero count.
	/// </summary>
	public List<TroopsInfo> astTroopsList = new List<TroopsInfo>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    /// <summary>
    /// Performs no initialization and always returns DR_NO_ERROR. Field defaults come from the
    /// initializers, so calling it or not leaves the object unchanged.
    /// </summary>
    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	/// <summary>
	/// Builds a new DrWriteBuf over the caller's array, limited to size. usedSize is set from
	/// GetUsedSize() whatever nRet is, so after a failure it shows how far packing got.
	/// </summary>
	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		// Clamps the requested version: 0 means use the current one, and anything above
		// CURRVERSION is pulled down to it. For example, cutVer 0 or 5 becomes 1, while 1 stays 1.
		// The clamped value is what nested pack calls receive.
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		// The count is written before the elements so that unpack knows how many to read. It is
		// written even when it is zero.
		nRet = dstBuf.WriteInt32(iTroopsListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// Loops on iTroopsListRef rather than on the list size. Only the first iTroopsListRef
		// entries are written, and the list must hold at least that many. A count of zero or below
		// writes nothing after the count. Each element packs into the same dstBuf, so its bytes
		// follow those of the previous element.
		for (int i = 0; i < iTroopsListRef; i++)
		{
			nRet = astTroopsList[i].pack(dstBuf, cutVer);
			// An element failure returns at once; the count and the elements already written stay
			// in the buffer.
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	/// <summary>
	/// Reads from a new DrReadBuf over buffer. usedSize reports how much was consumed, which lets a
	/// caller locate data that follows this message in the same array.
	/// </summary>
	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		// Uses the same clamp as pack, so both directions pass identical versions to nested types.
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		// The count is read straight into iTroopsListRef. If a later element fails, the field can
		// exceed the number of entries actually in astTroopsList.
		nRet = srcBuf.ReadInt32(ref iTroopsListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// Clearing first makes unpack replace previous contents rather than append to them, so an
		// instance can be reused across messages. With a count of 0 the list simply ends up empty.
		astTroopsList.Clear();
		for (int i = 0; i < iTroopsListRef; i++)
		{
			// Each slot is added before it is filled. If its unpack fails, the partly read element
			// stays in the list.
			astTroopsList.Add(new TroopsInfo());
			nRet = astTroopsList[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}

/// <summary>
/// Pairs iUidTroops with a counted list of plain Int32 values in aiUidHero, written inline rather
/// than through a nested type. For iUidTroops 3, iUidHeroRef 2 and aiUidHero [7, 9], the write
/// order is 3, 2, 7, 9.
/// </summary>
[Serializable]
	//部队属性
	public class TroopsPositionInfo : ProtoBase
{
	public int iUidTroops;
	public int iUidHeroRef;
	public List<int> aiUidHero = new List<int>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iUidTroops);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iUidHeroRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// Only the first iUidHeroRef values are written. Each is a single WriteInt32 with no
		// per-element header.
		for (int i = 0; i < iUidHeroRef; i++)
		{
			nRet = dstBuf.WriteInt32(aiUidHero[i]);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iUidTroops);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iUidHeroRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		aiUidHero.Clear();
		for (int i = 0; i < iUidHeroRef; i++)
		{
			// A placeholder 0 is appended first and then overwritten with the value read into the
			// local. ReadInt32 takes a ref, and a list indexer cannot be passed by ref.
			aiUidHero.Add(new int());
			int _iUidHeroi = 0;
			nRet = srcBuf.ReadInt32(ref _iUidHeroi);
			// The slot is assigned before the result is checked, so on failure the list still ends
			// with that entry.
			aiUidHero[i] = _iUidHeroi;
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}

/// <summary>
/// Uses the same count-then-elements layout as TroopsMgr, but each element is a TroopsPositionInfo.
/// The buffer therefore holds nested counts: the outer count, then for each element its iUidTroops,
/// its own count and its values.
/// </summary>
[Serializable]

    //部队
    public class TroopsPositionMgr : ProtoBase
{
	public int iTroopsPositionListRef;
	public List<TroopsPositionInfo> astTroopsPositionList = new List<TroopsPositionInfo>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iTroopsPositionListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iTroopsPositionListRef; i++)
		{
			// The nested pack receives the already clamped cutVer and the shared dstBuf.
			nRet = astTroopsPositionList[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iTroopsPositionListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// Emptied and rebuilt from the stream, one TroopsPositionInfo per counted entry.
		astTroopsPositionList.Clear();
		for (int i = 0; i < iTroopsPositionListRef; i++)
		{
			astTroopsPositionList.Add(new TroopsPositionInfo());
			nRet = astTroopsPositionList[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}

/// <summary>
/// A pair of Int32 fields written as iUidGroove then iUidEquip, with no list. HeroEquipInfo uses it
/// as the element of both of its groove lists.
/// </summary>
[Serializable]

    //装备hero装备信息
    public class EquipGrooveInfo : ProtoBase
{
	public int iUidGroove;
	public int iUidEquip;

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iUidGroove);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iUidEquip);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iUidGroove);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// Reads in the same order pack wrote. Swapping these two reads would silently exchange the
		// values rather than fail.
		nRet = srcBuf.ReadInt32(ref iUidEquip);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

}

/// <summary>
/// Carries two independent counted lists of EquipGrooveInfo, each with its own count. The layout is
/// iUidHero, iSelContainerID, iGrooveListRef, that many grooves, iGrooveList2Ref, then that many
/// grooves. With counts 1 and 0, the second list adds only its zero count.
/// </summary>
[Serializable]
	//英雄的装备
	public class HeroEquipInfo : ProtoBase
{
	public int iUidHero;
	public int iSelContainerID;
	public int iGrooveListRef;
	public int iGrooveList2Ref;
	public List<EquipGrooveInfo> astGrooveList = new List<EquipGrooveInfo>();
	public List<EquipGrooveInfo> astGrooveList2 = new List<EquipGrooveInfo>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iUidHero);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iSelContainerID);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iGrooveListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iGrooveListRef; i++)
		{
			nRet = astGrooveList[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		// The second count follows the last element of the first list. Unpack can find it only
		// after consuming exactly iGrooveListRef elements.
		nRet = dstBuf.WriteInt32(iGrooveList2Ref);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iGrooveList2Ref; i++)
		{
			nRet = astGrooveList2[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iUidHero);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iSelContainerID);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iGrooveListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		astGrooveList.Clear();
		for (int i = 0; i < iGrooveListRef; i++)
		{
			astGrooveList.Add(new EquipGrooveInfo());
			nRet = astGrooveList[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		// A failure in the first list returns before this count is read. iGrooveList2Ref and
		// astGrooveList2 are then left as they were before the call.
		nRet = srcBuf.ReadInt32(ref iGrooveList2Ref);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		astGrooveList2.Clear();
		for (int i = 0; i < iGrooveList2Ref; i++)
		{
			astGrooveList2.Add(new EquipGrooveInfo());
			nRet = astGrooveList2[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}

/// <summary>
/// Top-level counted list of HeroEquipInfo. Packing it walks three levels of nesting, manager to
/// hero to groove, through one buffer.
/// </summary>
[Serializable]

    //装备hero装备信息
    public class HeroEquipMgr : ProtoBase
{
	public int iHeroEquipListRef;
	public List<HeroEquipInfo> astHeroEquipList = new List<HeroEquipInfo>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iHeroEquipListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iHeroEquipListRef; i++)
		{
			// An error from a hero or from any of its grooves also stops this loop, because each
			// level returns the first result other than DR_NO_ERROR.
			nRet = astHeroEquipList[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iHeroEquipListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		astHeroEquipList.Clear();
		for (int i = 0; i < iHeroEquipListRef; i++)
		{
			astHeroEquipList.Add(new HeroEquipInfo());
			nRet = astHeroEquipList[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}

/// <summary>
/// Flat record of three Int32 fields followed by one unsigned field. uiNextRecruitTime goes through
/// WriteUInt32 and ReadUInt32, so it is written and read as an unsigned value.
/// </summary>
[Serializable]

    //招募
    public class RecruitInfo : ProtoBase
{
	public int iType;
	public int iTotalRecruitTimes;
	public int iRecruitTimes;
	public uint uiNextRecruitTime;

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iType);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iTotalRecruitTimes);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iRecruitTimes);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// This unsigned write is mirrored by ReadUInt32 as the last read in unpack. Both sides
		// must change together if the field type changes.
		nRet = dstBuf.WriteUInt32(uiNextRecruitTime);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iType);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iTotalRecruitTimes);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iRecruitTimes);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadUInt32(ref uiNextRecruitTime);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

}

/// <summary>
/// Two Int32 fields, iid then inum, packed in that order with no count or list.
/// </summary>
[Serializable]

    //魂石信息
    public class SoulStoneInfo : ProtoBase
{
	public int iid;
	public int inum;

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iid);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(inum);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iid);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref inum);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

}

/// <summary>
/// Pairs iUidHero with iExp as two Int32 writes. TroopsExp stores these as its list elements.
/// </summary>
[Serializable]
	//英雄的经验
	public class HeroExp : ProtoBase
{
	public int iUidHero;
	public int iExp;

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iUidHero);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iExp);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iUidHero);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iExp);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		return(nRet);
	}

}

/// <summary>
/// A scalar field comes before the counted list. iExpRewardRole is written first, then
/// iHeroExpListRef and that many HeroExp entries. For example, values 50 and 2 with two entries
/// write 50, 2, then the iUidHero and iExp of each entry.
/// </summary>
[Serializable]

    //部队经验
    public class TroopsExp : ProtoBase
{
	public int iExpRewardRole;
	public int iHeroExpListRef;
	public List<HeroExp> astHeroExpList = new List<HeroExp>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iExpRewardRole);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iHeroExpListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iHeroExpListRef; i++)
		{
			nRet = astHeroExpList[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iExpRewardRole);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// If reading iExpRewardRole fails, neither this count nor the list is touched.
		nRet = srcBuf.ReadInt32(ref iHeroExpListRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		astHeroExpList.Clear();
		for (int i = 0; i < iHeroExpListRef; i++)
		{
			astHeroExpList.Add(new HeroExp());
			nRet = astHeroExpList[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}

/// <summary>
/// Two counted lists of GoodInfo, rewards before demands, follow two Int32 ids. GoodInfo's own pack
/// and unpack decide its layout and receive the same buffer and clamped cutVer.
/// </summary>
[Serializable]
	//订单信息
	public class OrderUnit : ProtoBase
{
	public int iOrderID;
	public int iOrderNameID;
	public int iOrderRewardsRef;
	public int iOrderDemandsRef;
	public List<GoodInfo> astOrderRewards = new List<GoodInfo>();
	public List<GoodInfo> astOrderDemands = new List<GoodInfo>();

    enum VERSION
    {
        BASEVERSION = 1,	//起始版本号
        CURRVERSION = 1,	//当前版本号
    };

    public DrError.ErrorType construct()
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		return(nRet);
	}

	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType nRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = dstBuf.WriteInt32(iOrderID);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iOrderNameID);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = dstBuf.WriteInt32(iOrderRewardsRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iOrderRewardsRef; i++)
		{
			nRet = astOrderRewards[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		// The demands count is written only after every reward packs successfully.
		nRet = dstBuf.WriteInt32(iOrderDemandsRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		for (int i = 0; i < iOrderDemandsRef; i++)
		{
			nRet = astOrderDemands[i].pack(dstBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		var srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType nRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return(nRet);
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType nRet = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}

		nRet = srcBuf.ReadInt32(ref iOrderID);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iOrderNameID);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		nRet = srcBuf.ReadInt32(ref iOrderRewardsRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		// Rewards are cleared and rebuilt here. astOrderDemands is not cleared until its count has
		// been read, so a failure among the rewards leaves the old demands in place.
		astOrderRewards.Clear();
		for (int i = 0; i < iOrderRewardsRef; i++)
		{
			astOrderRewards.Add(new GoodInfo());
			nRet = astOrderRewards[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		nRet = srcBuf.ReadInt32(ref iOrderDemandsRef);
		if (nRet != DrError.ErrorType.DR_NO_ERROR)
		{
			return(nRet);
		}

		astOrderDemands.Clear();
		for (int i = 0; i < iOrderDemandsRef; i++)
		{
			astOrderDemands.Add(new GoodInfo());
			nRet = astOrderDemands[i].unpack(srcBuf, cutVer);
			if (nRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return(nRet);
			}
		}

		return(nRet);
	}

}
}
