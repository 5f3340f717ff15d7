/*
 * Serializes the top level of the task data: a counted list of integers followed by a counted list
 * of TaskLinkMgr objects. The wire order is isystemCountRef, that many integers from
 * aisystemCount, itaskLinkMgrRef, then that many TaskLinkMgr records, so each count directly
 * precedes its list. The count fields, not the list lengths, control how many entries pack writes
 * and unpack reads. unpack clears both lists and rebuilds them, returning on the first failure.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
[System.Serializable]
public class TaskMgr : ProtoBase
{
	//SystemID计数 -->
	public int isystemCountRef;
	//TaskLinkMgr大小(Size系统数) -->
	public int itaskLinkMgrRef;
	//任务系统计数 -->
	public List<int> aisystemCount = new List<int>();
	//系统任务链管理 -->
	public List<TaskLinkMgr> asttaskLinkMgr = new List<TaskLinkMgr>();
	
	
	//封包版本号
	private enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public TaskMgr()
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
		
		// SystemID计数 -->
		enRet = dstBuf.WriteInt32(this.isystemCountRef);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务系统计数 -->
		for( int i = 0; i < this.isystemCountRef; i++)
		{
			enRet = dstBuf.WriteInt32(this.aisystemCount[i]);
			if (DrError.ErrorType.DR_NO_ERROR != enRet)
			{
				return enRet;
			}
		}
		// TaskLinkMgr大小(Size系统数) -->
		enRet = dstBuf.WriteInt32(this.itaskLinkMgrRef);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 系统任务链管理 -->
		for( int i = 0; i < this.itaskLinkMgrRef; i++)
		{
			enRet = this.asttaskLinkMgr[i].pack(dstBuf, cutVer);
			if( DrError.ErrorType.DR_NO_ERROR != enRet )
			{
				return enRet;
			}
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
		
		// SystemID计数 -->
		enRet = srcBuf.ReadInt32(ref this.isystemCountRef);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务系统计数 -->
		this.aisystemCount.Clear();
		for( int i = 0; i < this.isystemCountRef; i++)
		{
			// A placeholder 0 is added first so that index i exists; it is then replaced by the
			// value read into tmpVarInt.
			this.aisystemCount.Add(0);
			int tmpVarInt = 0;
			enRet = srcBuf.ReadInt32(ref tmpVarInt);
			this.aisystemCount[i] = tmpVarInt;
			if (DrError.ErrorType.DR_NO_ERROR != enRet)
			{
				return enRet;
			}
		}
		// TaskLinkMgr大小(Size系统数) -->
		enRet = srcBuf.ReadInt32(ref this.itaskLinkMgrRef);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 系统任务链管理 -->
		this.asttaskLinkMgr.Clear();
		for( int i = 0; i < this.itaskLinkMgrRef; i++)
		{
			// Each TaskLinkMgr is created empty and filled in place; its nested TaskLink and Task
			// records follow in the stream.
			this.asttaskLinkMgr.Add(new TaskLinkMgr());
			enRet = this.asttaskLinkMgr[i].unpack(srcBuf, cutVer);
			if( DrError.ErrorType.DR_NO_ERROR != enRet )
			{
				return enRet;
			}
		}
		
		return enRet;
	}
}
}
