/*
 * Turns a response holding an index block and a counted list of auction item totals into bytes
 * through DrWriteBuf, and reads it back through DrReadBuf. The byte-array overloads wrap the
 * caller's buffer, hand off to the buffer overloads, and report bytes used through usedSize. Both
 * directions use one fixed order: index block, 32-bit count, then each element in list order. Any
 * nonzero status from a nested call is returned at once, leaving the rest unwritten or unread.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto 
{
[Serializable]
public class CSAuctionItemsRsp : ProtoBase
{
	enum VERSION 
	{
		BASEVERSION				= 1,
		CURRVERSION				= 1,
	}

	public AuctionItemsIndex	stIndex					= new AuctionItemsIndex();

	/// <summary>
	/// iAuctionItemsRef is the count written to the wire, not taken from astAuctionItems.Count;
	/// pack indexes the list from 0 up to this value, so it must not exceed the list's length.
	/// </summary>
	public int iAuctionItemsRef;
	public List<AuctionItemTotal>	astAuctionItems					= new List<AuctionItemTotal>();

	public CSAuctionItemsRsp(){}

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
			// CURRVERSION is 1, so a cutVer of 0 or of 2 and above becomes 1; nested pack calls
			// only ever see version 1.
			cutVer = (uint)(VERSION.CURRVERSION);
		}

		// 1_0 系列
		
		iRet = stIndex.pack(dstBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		iRet = dstBuf.WriteInt32(iAuctionItemsRef);
		if(iRet != 0) { return iRet; }
		// A count of zero or less writes no elements after the count field.
		for(int i=0; i<iAuctionItemsRef; i++) { 
		iRet = astAuctionItems[i].pack(dstBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	

		}
		return iRet;
	}

	// 解包方法A, 错误信息返回在大写的 iRet 返回值, 打包长度赋值到 usedSize.
	// note: 应用层若不想感知 cutVer 可以不填, 默认应用矩阵最大成员版本号打包.
	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
	{
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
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
		
		iRet = stIndex.unpack(srcBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		iRet = srcBuf.ReadInt32(ref iAuctionItemsRef);
		if (iRet != 0) { return iRet; }
		// Clearing first means the list holds only this message's items. If an element fails, the
		// list keeps the elements added so far, including the partly filled one.
		astAuctionItems.Clear();
		for(int i=0; i<iAuctionItemsRef; i++) { 
			astAuctionItems.Add(new AuctionItemTotal());
			iRet = astAuctionItems[i].unpack(srcBuf, cutVer);
			if (iRet != 0) {
				return iRet;
			}	

		}
		return iRet;
	}
}
}
