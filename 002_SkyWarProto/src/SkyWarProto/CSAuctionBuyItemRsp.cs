using System;

namespace SkyWarProto 
{
/// <summary>
/// Auction buy reply. The wire order is status, AuctionInfo, then AuctionItemTotal.
/// </summary>
[Serializable]
public class CSAuctionBuyItemRsp : ProtoBase
{
	enum VERSION 
	{
		BASEVERSION				= 1,
		CURRVERSION				= 1,
	}

	public int iStatus;
	/// <summary>
	/// In this reply stAuctionItem is an AuctionInfo. In CSAuctionBuyItemReq the same name holds an
	/// AuctionItemTotal.
	/// </summary>
	public AuctionInfo			stAuctionItem			= new AuctionInfo();

	public AuctionItemTotal		stAuctionItemTotal					= new AuctionItemTotal();

	public CSAuctionBuyItemRsp(){}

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
		DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

		// 非法保护, 取最新版打包
		if (cutVer == 0 || cutVer >(uint)(VERSION.CURRVERSION)) {
			// Both 0 and any value above CURRVERSION become CURRVERSION, here 1.
			cutVer = (uint)(VERSION.CURRVERSION);
		}

		// 1_0 系列
		
		iRet = dstBuf.WriteInt32(iStatus);
		// Writes stop at the first nonzero result. A failed nested record leaves the status and
		// any earlier record in the buffer.
		if(iRet != 0) { return iRet; }
		iRet = stAuctionItem.pack(dstBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		iRet = stAuctionItemTotal.pack(dstBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		return iRet;
	}

	// 解包方法A, 错误信息返回在大写的 iRet 返回值, 打包长度赋值到 usedSize.
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType iRet = unpack(srcBuf, cutVer);
		// usedSize is assigned whether or not unpack succeeded.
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
		
		iRet = srcBuf.ReadInt32(ref iStatus);
		// Reads follow the same order as pack. A failure leaves later records holding their old
		// values.
		if (iRet != 0) { return iRet; }
		iRet = stAuctionItem.unpack(srcBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		iRet = stAuctionItemTotal.unpack(srcBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		return iRet;
	}
}
}
