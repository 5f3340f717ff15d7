/*
 * Reply carrying a status code and an AuctionInfo. pack writes iStatus as a 32-bit integer before
 * the AuctionInfo, and unpack reads in that same order; swapping either side would misalign every
 * later byte. The first nonzero error ends the method.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色拍卖竞价请求
public class CSAuctionRoleModifyRsp : ProtoBase
{
	public int iStatus;

	public AuctionInfo stAuctionItem = new AuctionInfo();

	public CSAuctionRoleModifyRsp()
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
		// usedSize is filled from the writer whether or not pack succeeded.
		DrWriteBuf stWheel = new DrWriteBuf(buffer, size);

		DrError.ErrorType kRetErrorType = pack(stWheel, cutVer);

		usedSize = stWheel.GetUsedSize();

		return kRetErrorType;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;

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
		// A cutVer of 0 or above CURRVERSION becomes CURRVERSION, which is 1, so AuctionInfo is
		// always unpacked at version 1.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = srcBuf.ReadInt32( ref iStatus );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		// Runs only after iStatus was read without error, and the reader continues from where the
		// status ended.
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
