/*
 * Request of three 32-bit integers: ieTaskLinkType, itaskLinkID and itaskID. pack writes them in
 * their declared order and unpack reads them in the same order, so reordering either side would
 * swap the values on the other end. Both methods return the first nonzero error and skip the
 * remaining fields.
 */
namespace SkyWarProto
{
using System;

// 任务领取奖励请求
[Serializable]
public class CSTaskGetRewardReq : ProtoBase
{
	public int ieTaskLinkType;
	public int itaskLinkID;
	public int itaskID;

	public CSTaskGetRewardReq()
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
		// Wraps the caller's array and returns the writer's used size in usedSize, which is set
		// even when an earlier write failed.
		DrWriteBuf stWheel = new DrWriteBuf(buffer, size);

		DrError.ErrorType kRetErrorType = pack(stWheel, cutVer);

		usedSize = stWheel.GetUsedSize();

		return kRetErrorType;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType kRetErrorType = DrError.ErrorType.DR_NO_ERROR;

		// 0 or anything above 1 becomes 1; the version is clamped even though no field here
		// depends on it.
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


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
		if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			cutVer = (uint)VERSION.CURRVERSION;


		kRetErrorType = srcBuf.ReadInt32( ref ieTaskLinkType );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
		// Reached only after ieTaskLinkType was read; a failure there leaves itaskLinkID and
		// itaskID as they were.
		kRetErrorType = srcBuf.ReadInt32( ref itaskLinkID );

		if (kRetErrorType != 0)
		{
			return kRetErrorType;
		}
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
