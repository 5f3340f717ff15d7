/*
 * Serializes one entry of a task chain: the itaskLinkID integer followed by the embedded Task. The
 * three integers of the Task are written or read right after the ID, in the same buffer. The
 * byte-array overloads wrap the array and report usedSize. The buffer overloads do the work,
 * forward the clamped cutVer to Task, and stop at the first error.
 */
using System;

namespace SkyWarProto
{
[System.Serializable]
public class TaskLink : ProtoBase
{
	//历史终止任务ID(也就是曾经开启的任务链) -->
	public int itaskLinkID;
	//任务对象 -->
	public Task sttaskObj = new Task();
	
	
	//封包版本号
	private enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public TaskLink()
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
		
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}
		
		// 历史终止任务ID(也就是曾经开启的任务链) -->
		enRet = dstBuf.WriteInt32(this.itaskLinkID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务对象 -->
		enRet = this.sttaskObj.pack(dstBuf, cutVer);
		if( DrError.ErrorType.DR_NO_ERROR != enRet )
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
		
		// 历史终止任务ID(也就是曾经开启的任务链) -->
		enRet = srcBuf.ReadInt32(ref this.itaskLinkID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务对象 -->
		enRet = this.sttaskObj.unpack(srcBuf, cutVer);
		if( DrError.ErrorType.DR_NO_ERROR != enRet )
		{
			return enRet;
		}
		
		return enRet;
	}
}
}
