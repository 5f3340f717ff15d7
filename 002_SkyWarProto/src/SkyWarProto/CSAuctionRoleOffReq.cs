/*
 * Request that consists of one AuctionInfo, which serialises the entire body; pack and unpack only
 * normalise the version, forward the buffer and return AuctionInfo's error code unchanged.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色拍卖栏下架请求
public class CSAuctionRoleOffReq : ProtoBase
{
	public AuctionInfo stAuctionItem = new AuctionInfo();

	public CSAuctionRoleOffReq()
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
		DrWriteBuf stWheel = new DrWriteBuf(buffer, size);

		DrError.ErrorType kRetErrorType = pack(stWheel, cutVer);

		usedSize = stWheel.GetUsedSize();

		return kRetErrorType;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;

		// Clamping turns cutVer 0 and, for example, cutVer 3 into 1 before AuctionInfo.pack runs.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = stAuctionItem.pack( dstBuf, cutVer );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}

		
		return kRetErrorType;
	}

	//解包
	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		// Builds a reader over buffer and size, unpacks into this object's fields and reports the
		// reader's used size through usedSize, also on failure.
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


		kRetErrorType = stAuctionItem.unpack( srcBuf, cutVer );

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
