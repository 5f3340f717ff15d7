/*
 * Serializes a task entry as three 32-bit integers: icfgID, ieState and iprogressCount, in that
 * order. pack and unpack each have a byte-array overload that builds a DrWriteBuf or DrReadBuf and
 * reports usedSize. Each also has a buffer overload that does the work and returns on the first
 * error. TaskLink embeds one of these objects and calls the buffer overloads directly.
 */
using System;

namespace SkyWarProto
{
[System.Serializable]
public class Task : ProtoBase
{
	//Task表主键
	public int icfgID;
	/// <summary>
	/// ieState is carried as a plain int, and its values are not checked here.
	/// </summary>
	public int ieState;
	//任务进度计数 -->
	public int iprogressCount;
	
	
	//封包版本号
	private enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public Task()
	{
	}
	
	public DrError.ErrorType construct()
	{
		DrError.ErrorType enRet = DrError.ErrorType.DR_NO_ERROR;
		
		
		return enRet;
	}
	
	
	public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
		
		DrError.ErrorType ret = pack(dstBuf, cutVer);
		
		usedSize = dstBuf.GetUsedSize();
		
		return ret;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType enRet = DrError.ErrorType.DR_NO_ERROR;
		
		// Version clamp: 0, or anything above 1, becomes 1; no field depends on it.
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}
		
		// Task表主键 -->
		enRet = dstBuf.WriteInt32(this.icfgID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.ieState);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务进度计数 -->
		enRet = dstBuf.WriteInt32(this.iprogressCount);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		
		return enRet;
	}
	
	public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		
		DrError.ErrorType ret = unpack(srcBuf, cutVer);

		usedSize = srcBuf.GetUsedSize();
		
		return ret;
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType enRet = DrError.ErrorType.DR_NO_ERROR;
		
		//cutVer不能超过CURRVERSION(出于兼容需要只能小于或等于CURRVERSION)
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}
		
		// Task表主键 -->
		enRet = srcBuf.ReadInt32(ref this.icfgID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.ieState);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务进度计数 -->
		enRet = srcBuf.ReadInt32(ref this.iprogressCount);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		
		return enRet;
	}
}
}
