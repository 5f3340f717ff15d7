/*
 * Reply with a 16-bit result followed by the same three 32-bit task fields that the request
 * carries. pack writes nResult with WriteInt16 and then each int with WriteInt32, and unpack reads
 * with the matching widths in the same order; reading nResult as 32 bits would shift every later
 * field. Each method stops at the first nonzero error.
 */
namespace SkyWarProto
{
using System;

// 任务领取奖励请求
[Serializable]
public class CSTaskGetRewardRsp : ProtoBase
{
	/// <summary>
	/// Declared as short, so it pairs with the WriteInt16 and ReadInt16 calls rather than the
	/// 32-bit ones.
	/// </summary>
	public short nResult;
	public int ieTaskLinkType;
	public int itaskLinkID;
	public int itaskID;

	public CSTaskGetRewardRsp()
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
		// Builds the writer over the caller's array and reports its used size through usedSize
		// after pack, whether or not it succeeded.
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


		kRetErrorType = dstBuf.WriteInt16( nResult );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = dstBuf.WriteInt32( ieTaskLinkType );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = dstBuf.WriteInt32( itaskLinkID );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = dstBuf.WriteInt32( itaskID );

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
		// For example, cutVer 0 or cutVer 2 becomes 1, and no field reads it.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = srcBuf.ReadInt16( ref nResult );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = srcBuf.ReadInt32( ref ieTaskLinkType );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		kRetErrorType = srcBuf.ReadInt32( ref itaskLinkID );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		// This is the last field; on success the method returns the DR_NO_ERROR value set at the
		// start.
		kRetErrorType = srcBuf.ReadInt32( ref itaskID );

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
