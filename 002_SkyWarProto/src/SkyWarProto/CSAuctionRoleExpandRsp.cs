/*
 * Carries the reply to an auction-slot expansion as a binary message: a status code, a capacity,
 * the expansion cost and the role's listed items. pack writes iStatus and iCapacity as 32-bit
 * integers, then hands the same buffer and version to the nested GoodInfo and AuctionGoodMgr.
 * unpack reads them back in the same order, so the two methods must list the fields identically.
 * Each step returns at the first nonzero error code.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色拍卖栏位扩充
public class CSAuctionRoleExpandRsp : ProtoBase
{
	public int iStatus;

	public int iCapacity;

	public GoodInfo stExpandCost = new GoodInfo();

	public AuctionGoodMgr stRoleItems = new AuctionGoodMgr();

	public CSAuctionRoleExpandRsp()
	{
	}


	//析构
	public DrError.ErrorType construct()
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;

		return kRetErrorType;
	}

	//编包
	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		// The byte[] overload wraps the caller's buffer and reports how far the writer got through
		// usedSize, which is set even when packing stops on an error.
		DrWriteBuf stWheel = new DrWriteBuf(buffer, size);

		DrError.ErrorType kRetErrorType = pack(stWheel, cutVer);

		usedSize = stWheel.GetUsedSize();

		return kRetErrorType;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;

		// Version 0, or anything above CURRVERSION, becomes CURRVERSION; with both VERSION values
		// at 1, cutVer 0 and cutVer 5 both end as 1.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = dstBuf.WriteInt32( iStatus );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = dstBuf.WriteInt32( iCapacity );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = stExpandCost.pack( dstBuf, cutVer );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = stRoleItems.pack( dstBuf, cutVer );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}

		
		return kRetErrorType;
	}

	//解包
	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrReadBuf stRuben = new DrReadBuf(buffer, size);
		DrError.ErrorType enRet = unpack(stRuben, cutVer);
		usedSize = stRuben.GetUsedSize();

		return enRet;
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = srcBuf.ReadInt32( ref iStatus );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = srcBuf.ReadInt32( ref iCapacity );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = stExpandCost.unpack( srcBuf, cutVer );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = stRoleItems.unpack( srcBuf, cutVer );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}


		return kRetErrorType;
	}

	enum VERSION : uint
	{
		BASEVERSION = 0x1,
		CURRVERSION = 0x1,
	}
}

}
