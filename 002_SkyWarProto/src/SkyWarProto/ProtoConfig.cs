/*
 * Defines a set of request and response message classes that turn their public fields into bytes
 * through a DrWriteBuf and rebuild them from a DrReadBuf, always in the same fixed field order.
 * Each class has two pack and two unpack overloads. The byte-array overload wraps the array in a
 * buffer object, calls the buffer overload, then reports the buffer's used size through usedSize.
 * The buffer overloads first clamp cutVer to the class's current version. They then write or read
 * each field in declaration order, stop at the first non-success error code and return it.
 * Repeated fields travel as an Int32 count followed by that many entries, and nested message
 * objects pack or unpack themselves into the same buffer with the same clamped version.
 */
using System;
using System.Collections.Generic;
namespace SkyWarProto
{
///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSDemandNewListReq
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSDemandNewListReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		/// <summary>
		/// CURRVERSION is the ceiling that pack and unpack clamp cutVer to; with it set to 1, every
		/// call on this class runs at version 1.
		/// </summary>
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
								//无						// 占位,无实际意义

	public Int32 iNull = 0;

		//Define NestClass
	//Construct
	public CSDemandNewListReq()
	{
	}
	/// <summary>
	/// construct does no work and reports success; the fields already hold their defaults from
	/// their initializers.
	/// </summary>
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		// The caller's array and size become a write buffer for the overload below. usedSize is
		// filled in even when packing returned an error, so on failure it holds whatever
		// GetUsedSize reports at the point writing stopped.
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		// A cutVer of 0 means "current version", and any value newer than this class knows is
		// lowered to it. For example, 0 and 5 both become 1, while 1 stays 1.
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The whole body is this one Int32, so unpack must read exactly one Int32 to match.
		ret = dstBuf.WriteInt32( iNull );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		// Mirrors the pack wrapper on the read side: the array becomes a read buffer, and usedSize
		// receives its used size whether or not unpacking succeeded.
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The value lands in iNull through the ref argument; a failed read returns its error code
		// at once.
		ret = srcBuf.ReadInt32( ref iNull );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSDemandNewListRsp
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSDemandNewListRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		/// <summary>
		/// Version 1 again; after clamping, cutVer is passed down unchanged to every DemandUnit.
		/// </summary>
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
								//需求列表长度						// 占位,无实际意义
	public Int32 iDemandListRef = 0;
	/// <summary>
	/// Works with iDemandListRef: the count field, not astDemandList.Count, decides how many
	/// entries are written. Callers must set the count to match the list before packing.
	/// </summary>
	public List<DemandUnit> astDemandList = new List<DemandUnit>();

									//下次更新时间						//单位:秒
	public UInt32 uiNextUpdateTime = 0;

		//Define NestClass
	//Construct
	public CSDemandNewListRsp()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Wire layout is an Int32 count, then that many DemandUnit bodies, then the UInt32
		// uiNextUpdateTime. With a count of 2 the order is count, unit 0, unit 1, time.
		ret = dstBuf.WriteInt32( iDemandListRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// The list is indexed by the count field. A count larger than the list makes the indexer
		// throw instead of returning an error code, and a count of zero or less writes no entries.
		for( int i=0;i<iDemandListRef;++i ) {
			ret = astDemandList[i].pack( dstBuf, cutVer ); 
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		// Because this field comes after the list, a reader can only reach it by consuming every
		// counted entry first.
		ret = dstBuf.WriteUInt32( uiNextUpdateTime );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The count has to be read before anything else, because it alone decides how many
		// DemandUnit bodies follow.
		ret = srcBuf.ReadInt32( ref iDemandListRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// Clearing drops entries left over from an earlier unpack of this object, so the list ends
		// up holding only what this buffer carries.
		astDemandList.Clear();
		for( int i=0;i<iDemandListRef;++i ) {
			// Each entry is added before it is unpacked. If entry i fails, the list keeps i+1
			// entries, the last one partly filled, and the error is returned. For example, a
			// failure on the third of five entries leaves three in the list.
			astDemandList.Add( new DemandUnit() );
			ret = astDemandList[i].unpack( srcBuf, cutVer ); 
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		// Read only after all counted entries. With a count of zero or less the loop is skipped,
		// and this value directly follows the count.
		ret = srcBuf.ReadUInt32( ref uiNextUpdateTime );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSDemandSubmitReq
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSDemandSubmitReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		/// <summary>
		/// Version 1; the clamp below has the same effect as in the other classes.
		/// </summary>
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
								//提交项						//英雄UID
	public Int32 iUidHero = 0;

				//提交类型					//1:碎片,2:魂石
	public Int32 iSubmitType = 0;

		//Define NestClass
	//Construct
	public CSDemandSubmitReq()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Two Int32 values go out in this order: iUidHero, then iSubmitType. unpack reads them
		// back in the same order, so changing the order on one side alone would swap the two
		// values.
		ret = dstBuf.WriteInt32( iUidHero );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		ret = dstBuf.WriteInt32( iSubmitType );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) 
		{
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// If this read fails, iSubmitType keeps its previous value, because the method returns
		// before reaching it.
		ret = srcBuf.ReadInt32( ref iUidHero );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		ret = srcBuf.ReadInt32( ref iSubmitType );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) 
		{
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSDemandSubmitRsp
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSDemandSubmitRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
				//背包消息
	public BackPacketMgr stDemandList = null;

									//下次更新时间
	public UInt32 uiNextUpdateTime = 0;

		//Define NestClass
	//Construct
	public CSDemandSubmitRsp()
	{
		// The nested object is created up front so that pack and unpack can call into it directly;
		// if a caller sets stDemandList to null, either call throws.
		stDemandList = new BackPacketMgr();
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The nested BackPacketMgr writes itself into the same buffer with the clamped version,
		// and uiNextUpdateTime follows right after whatever bytes it produced.
		ret = stDemandList.pack( dstBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		ret = dstBuf.WriteUInt32( uiNextUpdateTime );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The existing stDemandList object is filled in place and the field is never reassigned,
		// so any reference a caller already holds sees the new contents.
		ret = stDemandList.unpack( srcBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		ret = srcBuf.ReadUInt32( ref uiNextUpdateTime );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSHeroRecruitInfoReq
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSHeroRecruitInfoReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		/// <summary>
		/// Version 1; this request has the same single-Int32 body as the demand-list request.
		/// </summary>
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
								//无						// 占位,无实际意义

	public Int32 iNull = 0;

		//Define NestClass
	//Construct
	public CSHeroRecruitInfoReq()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// One Int32 is the entire body; both sides must agree on this single field.
		ret = dstBuf.WriteInt32( iNull );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = srcBuf.ReadInt32( ref iNull );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSHeroRecruitInfoRsp
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSHeroRecruitInfoRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
								//招募英雄卡牌信息长度						// 占位,无实际意义
	public Int32 iHeroRecruitInfoRef = 0;
	/// <summary>
	/// Paired with iHeroRecruitInfoRef, which decides how many RecruitInfo entries are packed; keep
	/// the two in step before calling pack.
	/// </summary>
	public List<RecruitInfo> astHeroRecruitInfo = new List<RecruitInfo>();

		//Define NestClass
	//Construct
	public CSHeroRecruitInfoRsp()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Nothing follows the entries here, so the message is the Int32 count plus the bodies of
		// the counted RecruitInfo entries.
		ret = dstBuf.WriteInt32( iHeroRecruitInfoRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// A count greater than the list length makes the indexer throw rather than return an error
		// code.
		for( int i=0;i<iHeroRecruitInfoRef;++i ) {
			ret = astHeroRecruitInfo[i].pack( dstBuf, cutVer ); 
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = srcBuf.ReadInt32( ref iHeroRecruitInfoRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// Earlier contents are discarded so that repeated unpacks into one object do not pile up
		// entries.
		astHeroRecruitInfo.Clear();
		for( int i=0;i<iHeroRecruitInfoRef;++i ) {
			// A new RecruitInfo is appended before it is filled, so on failure the list includes
			// the partly read entry at index i.
			astHeroRecruitInfo.Add( new RecruitInfo() );
			ret = astHeroRecruitInfo[i].unpack( srcBuf, cutVer ); 
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSHeroRecruitReq
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSHeroRecruitReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
				//招募类型					//1/5/@ 单抽/连抽
	public Int32 iType = 0;

		//Define NestClass
	//Construct
	public CSHeroRecruitReq()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// iType is the only field, written as one Int32.
		ret = dstBuf.WriteInt32( iType );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The value read here overwrites iType directly; on failure the code is returned at once.
		ret = srcBuf.ReadInt32( ref iType );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSHeroRecruitRsp
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSHeroRecruitRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
						//返回英雄ID					//0为失败
	public Int32 iHeroRecurited = 0;

									//魂石信息						//招到重复卡给与魂石
	public SoulStoneInfo stSoulStone = null;

		//Define NestClass
	//Construct
	public CSHeroRecruitRsp()
	{
		// stSoulStone is created here because pack and unpack call into it directly without a null
		// check.
		stSoulStone = new SoulStoneInfo();
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Layout is the Int32 iHeroRecurited followed by the nested SoulStoneInfo, which packs
		// itself with the clamped version.
		ret = dstBuf.WriteInt32( iHeroRecurited );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		ret = stSoulStone.pack( dstBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The Int32 is read first so the buffer sits at the start of the nested SoulStoneInfo when
		// it unpacks.
		ret = srcBuf.ReadInt32( ref iHeroRecurited );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// The existing stSoulStone instance is filled in place rather than replaced.
		ret = stSoulStone.unpack( srcBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSHeroRecruitListReq
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSHeroRecruitListReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		/// <summary>
		/// Version 1; clamping works as in every class here.
		/// </summary>
		CURRVERSION = 1,
	}
				//卡池类型					//目前只有一个绝密卡池为1
	public Int32 iType = 0;

		//Define NestClass
	//Construct
	public CSHeroRecruitListReq()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The body is one Int32, iType.
		ret = dstBuf.WriteInt32( iType );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = srcBuf.ReadInt32( ref iType );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSHeroRecruitListRsp
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSHeroRecruitListRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
									//可招募英雄ID列表长度						// 占位,无实际意义
	public Int32 iHeroRecuritListRef = 0;
	/// <summary>
	/// A plain Int32 list sent after its count field iHeroRecuritListRef; the count, not the list
	/// length, controls how many values go out.
	/// </summary>
	public List<Int32> aiHeroRecuritList = new List<Int32>();

		//Define NestClass
	//Construct
	public CSHeroRecruitListRsp()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = dstBuf.WriteInt32( iHeroRecuritListRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// Writes exactly iHeroRecuritListRef values, each a raw Int32 with no per-entry framing.
		// For example, a count of 3 with values 7, 8, 9 produces four Int32 writes in total.
		for( int i=0;i<iHeroRecuritListRef;++i ) {
			ret = dstBuf.WriteInt32( aiHeroRecuritList[i] );
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = srcBuf.ReadInt32( ref iHeroRecuritListRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// The list is emptied first so it ends with exactly the values read from this buffer.
		aiHeroRecuritList.Clear();
		for( int i=0;i<iHeroRecuritListRef;++i ) {
			// A placeholder is appended and then replaced, which keeps index i valid for the
			// assignment below.
			aiHeroRecuritList.Add( new Int32 () );
			Int32 stVal = 0;
			ret = srcBuf.ReadInt32( ref stVal );
			// The slot is assigned before the error check, so after a failed read it holds
			// whatever stVal contains at that point, and the error is returned.
			aiHeroRecuritList[i] = stVal;
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSGMReq
// Desc:
//	GM请求接口
///////////////////////////////////////////////////////////////
[Serializable]
public class CSGMReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		/// <summary>
		/// Version 1; szCmd is the only field.
		/// </summary>
		CURRVERSION = 1,
	}
							//GM指令，指令ID在GM表中的键值		//N/A

	public String szCmd = String.Empty;

		//Define NestClass
	//Construct
	public CSGMReq()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Both sides pass 128 as the bound for this string's read and write, so pack and unpack
		// must keep the same value to stay compatible.
		ret = dstBuf.WriteString( szCmd, 128 );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// ReadString fills szCmd through the ref argument with the same bound of 128 used by pack.
		ret = srcBuf.ReadString( ref szCmd, 128 ); 
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSGMRsp
// Desc:
//	主请求接口返回包定义
///////////////////////////////////////////////////////////////
[Serializable]
public class CSGMRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		/// <summary>
		/// Version 1; same single-string layout as the request, but with a larger bound.
		/// </summary>
		CURRVERSION = 1,
	}
							//BaseResponse/JSON格式的ErrorInfo...		//N/A

	public String szCmd = String.Empty;

		//Define NestClass
	//Construct
	public CSGMRsp()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// This response string uses a bound of 4096, compared with 128 for the request, and unpack
		// passes the same 4096.
		ret = dstBuf.WriteString( szCmd, 4096 );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Both sides pass 4096, matching the pack side exactly.
		ret = srcBuf.ReadString( ref szCmd, 4096 ); 
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSTestPacketSizeRsp
// Desc:
//	无
///////////////////////////////////////////////////////////////
[Serializable]
public class CSTestPacketSizeRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
									//数组长度						// 占位,无实际意义
	public Int32 idataRef = 0;
	/// <summary>
	/// Another count-prefixed Int32 list: idataRef sets how many values are written, and on unpack
	/// how many are read.
	/// </summary>
	public List<Int32> aidata = new List<Int32>();

		//Define NestClass
	//Construct
	public CSTestPacketSizeRsp()
	{
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = dstBuf.WriteInt32( idataRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// Each value is written as a bare Int32, so the packed size grows by one Int32 per counted
		// entry after the leading count.
		for( int i=0;i<idataRef;++i ) {
			ret = dstBuf.WriteInt32( aidata[i] );
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		ret = srcBuf.ReadInt32( ref idataRef );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// Emptied before refilling so the list holds only this buffer's values.
		aidata.Clear();
		for( int i=0;i<idataRef;++i ) {
			aidata.Add( new Int32 () );
			Int32 stVal = 0;
			// Each read goes into a local and is then stored at index i. On failure the stored
			// value is kept and the method returns the error, leaving i+1 entries in the list.
			ret = srcBuf.ReadInt32( ref stVal );
			aidata[i] = stVal;
			if( DrError.ErrorType.DR_NO_ERROR != ret ) {
				return ret;
			}
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSTroopsEditReq
// Desc:
//	出阵阵容编辑-请求
///////////////////////////////////////////////////////////////
[Serializable]
public class CSTroopsEditReq : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
							//站位信息					//summoner用负值

	public TroopsPositionMgr stTroopsPositionMgr = null;

		//Define NestClass
	//Construct
	public CSTroopsEditReq()
	{
		// The nested TroopsPositionMgr is allocated here because both directions call it without a
		// null check.
		stTroopsPositionMgr = new TroopsPositionMgr();
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The whole body is the nested TroopsPositionMgr, written into the same buffer with the
		// clamped version.
		ret = stTroopsPositionMgr.pack( dstBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// The existing TroopsPositionMgr instance is unpacked in place.
		ret = stTroopsPositionMgr.unpack( srcBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

///////////////////////////////////////////////////////////////
// Summary:
//	SkyWarProto.CSTroopsEditRsp
// Desc:
//	出阵阵容编辑-返回
///////////////////////////////////////////////////////////////
[Serializable]
public class CSTroopsEditRsp : ProtoBase
{
	//Define Variable
	enum VERSION
	{
		BASEVERSION = 1,
		/// <summary>
		/// Version 1; the response puts a result code in front of the same nested position data
		/// that the request carries.
		/// </summary>
		CURRVERSION = 1,
	}
				//0-正常 1-用于出阵的英雄数量超过出阵数量上限					//-1表示英雄已经出过阵 -2表示召唤师重复
	public Int16 nResult = 0;

							//站位信息					//summoner用负值

	public TroopsPositionMgr stTroopsPositionMgr = null;

		//Define NestClass
	//Construct
	public CSTroopsEditRsp()
	{
		// Allocated here so pack and unpack can use it directly.
		stTroopsPositionMgr = new TroopsPositionMgr();
	}
	public DrError.ErrorType construct()
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		return ret;
	}
	//Pack
	public DrError.ErrorType pack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrWriteBuf srcBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType ret = pack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// nResult is an Int16, so it is written with WriteInt16; reading it with a different width
		// on the other side would shift every field after it.
		ret = dstBuf.WriteInt16( nResult );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// The nested position data follows immediately after the Int16 result.
		ret = stTroopsPositionMgr.pack( dstBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
	
	//UnPack
	public DrError.ErrorType unpack(byte[] buffer, Int32 size, ref int usedSize, UInt32 cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType ret = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return ret;
	}
	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
		if (0 == cutVer || (UInt32)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (UInt32)VERSION.CURRVERSION;
		}
		// Read as Int16 to match pack, which leaves the buffer at the start of the nested
		// TroopsPositionMgr.
		ret = srcBuf.ReadInt16( ref nResult );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		// If the result read failed, the method has already returned and this nested unpack is
		// skipped.
		ret = stTroopsPositionMgr.unpack( srcBuf, cutVer );
		if( DrError.ErrorType.DR_NO_ERROR != ret ) {
			return ret;
		}
		return ret;
	}
};

}; // namespace end
