using System;

namespace SkyWarProto 
{
/// <summary>
/// Attack request. It carries attacking city, attacking troops and target type, written in that
/// order. CSBMAttackRsp has the same three fields in the same order, but the two classes are
/// separate, so a change here does not carry over.
/// </summary>
[Serializable]
public class CSBMAttackReq : ProtoBase
{
	enum VERSION 
	{
		BASEVERSION				= 1,
		CURRVERSION				= 1,
	}

	public uint uiUidCity;															// 攻打方城市
	public int iUidTroops;															// 攻打方部队
	public int ieUnitType;															// 攻打目标类型

	public CSBMAttackReq(){}

	public DrError.ErrorType construct()	
	{ 
		DrError.ErrorType iRet  = DrError.ErrorType.DR_NO_ERROR;
		return iRet;
	}

	// 打包方法A, 错误信息返回在大写的 iRet 返回值, 打包长度赋值到 usedSize.
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType pack(Byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{ 
		DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType iRet = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return iRet;
	}

	//打包方法B, 错误信息返回在大写的 iRet 返回值. 
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		// Field order below is the wire format. A reorder must be matched in unpack and on the
		// other side.
		DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

		// 非法保护, 取最新版打包
		if (cutVer == 0 || cutVer >(uint)(VERSION.CURRVERSION)) {
			// Both 0 and any value above CURRVERSION become CURRVERSION, here 1.
			cutVer = (uint)(VERSION.CURRVERSION);
		}

		// 1_0 系列
		
		iRet = dstBuf.WriteUInt32(uiUidCity);
		if(iRet != 0) { return iRet; }
		iRet = dstBuf.WriteInt32(iUidTroops);
		if(iRet != 0) { return iRet; }
		iRet = dstBuf.WriteInt32(ieUnitType);
		if(iRet != 0) { return iRet; }
		return iRet;
	}

	// 解包方法A, 错误信息返回在大写的 iRet 返回值, 打包长度赋值到 usedSize.
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		// usedSize is assigned even when unpack returns an error.
		DrError.ErrorType iRet = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return iRet;
	}

	//解包方法B, 错误信息返回在大写的 iRet 返回值. 
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
	{
		DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

		// 非法保护, 取最新版解包
		if (cutVer == 0 || cutVer > (uint)(VERSION.CURRVERSION)) {
			cutVer = (uint)(VERSION.CURRVERSION);
		}
		
		// 1_0 系列
		
		iRet = srcBuf.ReadUInt32(ref uiUidCity);
		// A failed read returns at once. Fields read before it keep their new values, and later
		// ones keep their old ones.
		if (iRet != 0) { return iRet; }
		iRet = srcBuf.ReadInt32(ref iUidTroops);
		if (iRet != 0) { return iRet; }
		iRet = srcBuf.ReadInt32(ref ieUnitType);
		if (iRet != 0) { return iRet; }
		return iRet;
	}
}
}
