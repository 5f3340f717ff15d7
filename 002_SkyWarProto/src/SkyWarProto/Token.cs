/*
 * Serializes a token record as two unsigned 32-bit values, a string, and two signed 32-bit values,
 * in the order uiez_openid, uits, szopenid, iappid, ichannel. The byte-array overloads wrap the
 * array in a DrWriteBuf or DrReadBuf and report usedSize. The buffer overloads clamp cutVer and
 * return on the first error. szopenid is the only field handled through WriteString and
 * ReadString; every other field is a fixed 32-bit value.
 */
using System;

namespace SkyWarProto
{
[System.Serializable]
public class Token : ProtoBase
{
	/// <summary>
	/// uiez_openid is a uint on the wire and is a separate field from the string szopenid.
	/// </summary>
	public uint uiez_openid;
	// 时间戳 --> 
	public uint uits;
	// 微信授权openid -->
	public string szopenid = string.Empty;
	// 应用ID -->
	public int iappid;
	// 渠道ID -->
	public int ichannel;
	
	//封包版本号
	private enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public Token()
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
		
		// A cutVer of 0, or any value above 1, is set to 1; no field here depends on the version.
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}
		
		enRet = dstBuf.WriteUInt32(this.uiez_openid);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 时间戳 --> 
		enRet = dstBuf.WriteUInt32(this.uits);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 微信授权openid -->
		enRet = dstBuf.WriteString(this.szopenid, 1024);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 应用ID -->
		enRet = dstBuf.WriteInt32(this.iappid);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 渠道ID -->
		enRet = dstBuf.WriteInt32(this.ichannel);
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
		
		enRet = srcBuf.ReadUInt32(ref this.uiez_openid);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 时间戳 --> 
		enRet = srcBuf.ReadUInt32(ref this.uits);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 微信授权openid -->
		enRet = srcBuf.ReadString(ref this.szopenid, 1024);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 应用ID -->
		enRet = srcBuf.ReadInt32(ref this.iappid);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 渠道ID -->
		enRet = srcBuf.ReadInt32(ref this.ichannel);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		
		return enRet;
	}
}
}
