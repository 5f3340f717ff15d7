/*
 * Request carrying one string, szName, written by DrWriteBuf.WriteString and read by
 * DrReadBuf.ReadString, with the same argument 32 on both sides. The byte[] overloads wrap the
 * buffer and report its used size through usedSize.
 */
namespace SkyWarProto
{
using System;

[Serializable]	// 角色换名字
public class CSRoleOtherChangeNameReq : ProtoBase
{
	/// <summary>
	/// Starts as an empty string rather than null, so a fresh instance passes a non-null value to
	/// WriteString.
	/// </summary>
	public string szName = string.Empty;

	public CSRoleOtherChangeNameReq()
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


		kRetErrorType = dstBuf.WriteString( szName, 32 );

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
		// cutVer becomes 1 for 0 or any larger value, though the string read takes no version.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		// Uses the same 32 as WriteString in pack, and the result replaces szName through the ref
		// argument.
		kRetErrorType = srcBuf.ReadString( ref szName, 32 );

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
