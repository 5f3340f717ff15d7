/*
 * Reply holding an int status and an AuctionInfo, encoded in that order. unpack reads the fields
 * back in the same sequence that pack writes them, and both return as soon as a step gives a
 * nonzero error, so after a failure any fields not yet reached keep their earlier values.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色拍卖栏上架请求
public class CSAuctionRoleOnRsp : ProtoBase
{
	public int iStatus;

	public AuctionInfo stAuctionItem = new AuctionInfo();

	public CSAuctionRoleOnRsp()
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
		// Builds a writer over buffer and size, and copies its used size to usedSize after pack,
		// also on error.
		DrWriteBuf stWheel = new DrWriteBuf(buffer, size);

		DrError.ErrorType kRetErrorType = pack(stWheel, cutVer);

		usedSize = stWheel.GetUsedSize();

		return kRetErrorType;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;

		// For instance, cutVer 7 becomes CURRVERSION, which is 1, and cutVer 1 stays 1.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = dstBuf.WriteInt32( iStatus );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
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
		// Reached only when iStatus was read successfully.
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
