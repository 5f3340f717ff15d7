/*
 * Serializes four 32-bit integers to and from a byte stream in a fixed order: iIsOn, iDBMark,
 * iCapacity, iExpandNum. Each of pack and unpack has a byte-array overload and a buffer overload.
 * The byte-array overload wraps the array in a DrWriteBuf or DrReadBuf, calls the buffer overload,
 * and reports the consumed size through usedSize. The buffer overloads stop at the first read or
 * write that does not return DR_NO_ERROR and hand that code back.
 */
using System;

namespace SkyWarProto
{
[System.Serializable]
public class Auction : ProtoBase
{
	public int iIsOn;
	public int iDBMark;
	public int iCapacity;
	public int iExpandNum;
	
	
	//封包版本号
	private enum VERSION
	{
		/// <summary>
		/// Both values are 1, so every cutVer ends up as 1, and no field in this class depends on
		/// it.
		/// </summary>
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public Auction()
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
		
		// usedSize is assigned whether or not pack succeeded.
		usedSize = dstBuf.GetUsedSize();
		
		return ret;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType enRet = DrError.ErrorType.DR_NO_ERROR;
		
		// A cutVer of 0, or any value above CURRVERSION, becomes CURRVERSION; for example 5
		// becomes 1.
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}
		
		enRet = dstBuf.WriteInt32(this.iIsOn);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.iDBMark);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.iCapacity);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.iExpandNum);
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
		
		// Reads must follow the exact order that pack writes in; swapping two lines would shift
		// every later field.
		enRet = srcBuf.ReadInt32(ref this.iIsOn);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.iDBMark);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.iCapacity);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.iExpandNum);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		
		return enRet;
	}
}
}
