/*
 * Serializes one role's auction record: eight scalar fields followed by the nested AuctionGoodMgr,
 * written and read in the same order. The byte-array pack and unpack overloads wrap the caller's
 * array in a DrWriteBuf or DrReadBuf, delegate to the buffer overloads, and report the consumed
 * size in usedSize. The buffer overloads clamp cutVer, handle the fields one by one, and return
 * the first error code they meet, leaving later fields untouched. The clamped cutVer is passed to
 * stGoodMgr, so the nested object is packed or unpacked with the same version.
 */
using System;

namespace SkyWarProto
{
[System.Serializable]
public class RoleAuction : ProtoBase
{
	//玩家UID -->
	public uint uiUid;
	//玩家业务ID -->
	public int iBusID;
	//当前道具总数 -->
	public int iTotalIndex;
	/// <summary>
	/// iCapacity and iSize are plain 32-bit values on the wire; nothing here checks them against
	/// each other or against stGoodMgr.
	/// </summary>
	public int iCapacity;
	public int iSize;
	//最后登入时间戳 -->
	public uint uiLastLoginTime;
	//当前变化数 -->
	public uint uiChangeCount;
	//当前保存时间 -->
	public uint uiLastSaveTime;
	/// <summary>
	/// Initialized here because pack and unpack call into it directly; unpack fills this existing
	/// instance rather than creating a new one.
	/// </summary>
	public AuctionGoodMgr stGoodMgr = new AuctionGoodMgr();
	
	
	//封包版本号
	private enum VERSION
	{
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	
	public RoleAuction()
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
		
		// A cutVer of 0 means the current version, and any larger value is lowered, so a cutVer of
		// 3 becomes 1.
		if (0 == cutVer || (uint)VERSION.CURRVERSION < cutVer)
		{
			cutVer = (uint)VERSION.CURRVERSION;
		}
		
		// 玩家UID -->
		enRet = dstBuf.WriteUInt32(this.uiUid);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 玩家业务ID -->
		enRet = dstBuf.WriteInt32(this.iBusID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 当前道具总数 -->
		enRet = dstBuf.WriteInt32(this.iTotalIndex);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.iCapacity);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = dstBuf.WriteInt32(this.iSize);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 最后登入时间戳 -->
		enRet = dstBuf.WriteUInt32(this.uiLastLoginTime);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 当前变化数 -->
		enRet = dstBuf.WriteUInt32(this.uiChangeCount);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 当前保存时间 -->
		enRet = dstBuf.WriteUInt32(this.uiLastSaveTime);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// The nested manager is written last, after uiLastSaveTime, and its bytes follow directly
		// in the same buffer.
		enRet = this.stGoodMgr.pack(dstBuf, cutVer);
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
		
		// 玩家UID -->
		enRet = srcBuf.ReadUInt32(ref this.uiUid);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 玩家业务ID -->
		enRet = srcBuf.ReadInt32(ref this.iBusID);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 当前道具总数 -->
		enRet = srcBuf.ReadInt32(ref this.iTotalIndex);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.iCapacity);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		enRet = srcBuf.ReadInt32(ref this.iSize);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 最后登入时间戳 -->
		enRet = srcBuf.ReadUInt32(ref this.uiLastLoginTime);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 当前变化数 -->
		enRet = srcBuf.ReadUInt32(ref this.uiChangeCount);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// 当前保存时间 -->
		enRet = srcBuf.ReadUInt32(ref this.uiLastSaveTime);
		if (DrError.ErrorType.DR_NO_ERROR != enRet)
		{
			return enRet;
		}
		// If stGoodMgr fails here, the eight scalar fields already hold the newly read values.
		enRet = this.stGoodMgr.unpack(srcBuf, cutVer);
		if( DrError.ErrorType.DR_NO_ERROR != enRet )
		{
			return enRet;
		}
		
		return enRet;
	}
}
}
