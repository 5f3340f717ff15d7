/*
 * Reply with auction-slot information: a status code, the remaining capacity and the expansion
 * cost. pack writes iStatus and then iLeftCapacity as 32-bit integers, and then lets GoodInfo
 * write itself into the same buffer; unpack reads in the identical order. A nonzero error from any
 * step is returned at once, leaving later fields unwritten or unread.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色拍卖栏信息请求（扩充栏位）
public class CSAuctionRoleInfoRsp : ProtoBase
{
	public int iStatus;

	public int iLeftCapacity;

	public GoodInfo stExpandCost = new GoodInfo();

	public CSAuctionRoleInfoRsp()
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

		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = dstBuf.WriteInt32( iStatus );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = dstBuf.WriteInt32( iLeftCapacity );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = stExpandCost.pack( dstBuf, cutVer );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}

		
		return kRetErrorType;
	}

	//解包
	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		// Reads from the given byte array and passes back through usedSize how much the reader
		// consumed, including when unpacking fails partway.
		DrReadBuf stRuben = new DrReadBuf(buffer, size);
		DrError.ErrorType enRet = unpack(stRuben, cutVer);
		usedSize = stRuben.GetUsedSize();

		return enRet;
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;
		// A cutVer of 0 means the current version, and values above CURRVERSION are lowered to it,
		// so the nested GoodInfo always receives 1 here.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = srcBuf.ReadInt32( ref iStatus );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = srcBuf.ReadInt32( ref iLeftCapacity );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = stExpandCost.unpack( srcBuf, cutVer );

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
