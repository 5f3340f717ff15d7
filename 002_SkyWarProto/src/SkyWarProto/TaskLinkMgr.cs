/*
 * Serializes a list of TaskLink entries with an explicit count: iendTaskLinkID, then the count
 * itaskListRef, then that many TaskLink records. The count field, not the list length, drives both
 * loops, so callers must keep itaskListRef in step with asttaskList before packing. unpack
 * rebuilds the list from scratch and stops at the first element that fails. TaskMgr holds a list
 * of these objects and calls their buffer overloads.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
[System.Serializable]
public class TaskLinkMgr : ProtoBase
{
	//当前未完成的最近终止的ID -->
	public int iendTaskLinkID;
	/// <summary>
	/// Element count written before the list; pack indexes asttaskList from 0 up to this value
	/// minus 1, so the list must hold at least that many entries.
	/// </summary>
	public int itaskListRef;
	//任务列表(任务链) -->
	public List<TaskLink> asttaskList = new List<TaskLink>();
	
	
	//封包版本号
	private enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public TaskLinkMgr()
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
		
		// 当前未完成的最近终止的ID -->
		enRet = dstBuf.WriteInt32(this.iendTaskLinkID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.itaskListRef);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务列表(任务链) -->
		for( int i = 0; i < this.itaskListRef; i++)
		{
			enRet = this.asttaskList[i].pack(dstBuf, cutVer);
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
		
		// 当前未完成的最近终止的ID -->
		enRet = srcBuf.ReadInt32(ref this.iendTaskLinkID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.itaskListRef);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 任务列表(任务链) -->
		this.asttaskList.Clear();
		for( int i = 0; i < this.itaskListRef; i++)
		{
			this.asttaskList.Add(new TaskLink());
			enRet = this.asttaskList[i].unpack(srcBuf, cutVer);
			if( DrError.ErrorType.DR_NO_ERROR != enRet )
			{
				return enRet;
			}
		}
		
		return enRet;
	}
}
}
