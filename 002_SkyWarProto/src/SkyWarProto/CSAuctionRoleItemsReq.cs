using System;

namespace SkyWarProto 
{
/// <summary>
/// Request for the role's own auction goods. The body has no fields, so pack writes none and unpack
/// reads none.
/// </summary>
[Serializable]
public class CSAuctionRoleItemsReq : ProtoBase
{
	enum VERSION 
	{
		BASEVERSION				= 1,
		CURRVERSION				= 1,
	}
	public CSAuctionRoleItemsReq(){}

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
		// usedSize is assigned after the call, as in every message.
		usedSize = dstBuf.GetUsedSize();
		return iRet;
	}

	//打包方法B, 错误信息返回在大写的 iRet 返回值. 
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
	{
		DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

		// 非法保护, 取最新版打包
		if (cutVer == 0 || cutVer >(uint)(VERSION.CURRVERSION)) {
			// The clamp still runs, though no field here takes cutVer.
			cutVer = (uint)(VERSION.CURRVERSION);
		}

		// 1_0 系列
		
		return iRet;
	}

	// 解包方法A, 错误信息返回在大写的 iRet 返回值, 打包长度赋值到 usedSize.
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType iRet = unpack(srcBuf, cutVer);
		// usedSize is assigned after the call, as in every message.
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
		
		return iRet;
	}
}
}
