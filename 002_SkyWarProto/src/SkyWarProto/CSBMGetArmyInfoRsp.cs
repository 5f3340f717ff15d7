using System;
using System.Collections.Generic;

namespace SkyWarProto 
{
/// <summary>
/// Army details for a role: role id, an entry count, then that many BMArmy records.
/// </summary>
[Serializable]
public class CSBMGetArmyInfoRsp : ProtoBase
{
	enum VERSION 
	{
		BASEVERSION				= 1,
		CURRVERSION				= 1,
	}

	public uint uiUidRole;
	public int iBMArmyListRef;
	public List<BMArmy>	astBMArmyList					= new List<BMArmy>();

	public CSBMGetArmyInfoRsp(){}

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
			cutVer = (uint)(VERSION.CURRVERSION);
		}

		// 1_0 系列
		
		iRet = dstBuf.WriteUInt32(uiUidRole);
		if(iRet != 0) { return iRet; }
		// The count sent is iBMArmyListRef, not astBMArmyList.Count. It must not exceed the list
		// length, or the index in the loop throws. Entries past it are not sent, so a count of 2
		// with 3 entries sends only the first two.
		iRet = dstBuf.WriteInt32(iBMArmyListRef);
		if(iRet != 0) { return iRet; }
		for(int i=0; i<iBMArmyListRef; i++) { 
		// Each entry is packed at the same cutVer as this message.
		iRet = astBMArmyList[i].pack(dstBuf, cutVer);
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
		
		iRet = srcBuf.ReadUInt32(ref uiUidRole);
		if (iRet != 0) { return iRet; }
		// A count of zero or below reads no entries, leaving the list empty after the Clear.
		iRet = srcBuf.ReadInt32(ref iBMArmyListRef);
		if (iRet != 0) { return iRet; }
		// Clearing first keeps entries from an earlier message out. If an entry fails to read, the
		// list ends with the entries read so far plus the one that failed.
		astBMArmyList.Clear();
		for(int i=0; i<iBMArmyListRef; i++) { 
			astBMArmyList.Add(new BMArmy());
			iRet = astBMArmyList[i].unpack(srcBuf, cutVer);
			if (iRet != 0) {
				return iRet;
			}	

		}
		return iRet;
	}
}
}
