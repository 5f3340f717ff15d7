/*
 * Request for the role's auction-slot information that carries no fields: pack and unpack only
 * normalise the version and return success without touching the buffer, so the message body is
 * empty. The byte[] overloads still wrap the buffer and report the used size of the writer or
 * reader.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色拍卖栏信息请求（扩充栏位）
public class CSAuctionRoleInfoReq : ProtoBase
{
	public CSAuctionRoleInfoReq()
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

		// cutVer is clamped to CURRVERSION (1), but nothing reads it, since there are no fields to
		// version.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		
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


		
		return kRetErrorType;
	}

	enum VERSION : uint
	{
		BASEVERSION = 0x1,
		CURRVERSION = 0x1,
	}
}

}
