/*
 * Turns a spy result message into bytes and back: a unit type value plus city, army and mine
 * snapshot blocks. The byte-array overloads wrap the buffer, hand off to the DrWriteBuf and
 * DrReadBuf overloads, and report the bytes used through usedSize. The wire order is not the order
 * in which the fields are declared, and pack and unpack must stay matched to it. A nonzero status
 * from any step is returned at once.
 */
using System;

namespace SkyWarProto 
{
[Serializable]
public class CSBMSpyOnNS2C : ProtoBase
{
	enum VERSION 
	{
		BASEVERSION				= 1,
		CURRVERSION				= 1,
	}

	/// <summary>
	/// ieUnitType is a plain 32-bit field. Neither pack nor unpack branches on it, so all three
	/// snapshots are always written and read whatever its value.
	/// </summary>
	public int ieUnitType;
	public BMCitySnapshoot	stCitySnapshoot						= new BMCitySnapshoot();

	public BMArmySnapshoot	stArmySnapshoot						= new BMArmySnapshoot();

	public BMMineSnapshoot	stMineSnapshoot						= new BMMineSnapshoot();

	public CSBMSpyOnNS2C(){}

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
			// As in the other messages, cutVer of 0 or above 1 is forced to 1 before the snapshots
			// are packed.
			cutVer = (uint)(VERSION.CURRVERSION);
		}

		// 1_0 系列
		
		iRet = stCitySnapshoot.pack(dstBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		// ieUnitType goes on the wire after the city snapshot and before the army snapshot, not
		// first. Moving this write without moving the matching read in unpack would shift every
		// later field to the wrong offset.
		iRet = dstBuf.WriteInt32(ieUnitType);
		if(iRet != 0) { return iRet; }
		iRet = stArmySnapshoot.pack(dstBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		iRet = stMineSnapshoot.pack(dstBuf, cutVer);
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
		
		iRet = stCitySnapshoot.unpack(srcBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		// The read order mirrors pack: city snapshot, unit type, army snapshot, mine snapshot.
		iRet = srcBuf.ReadInt32(ref ieUnitType);
		if (iRet != 0) { return iRet; }
		iRet = stArmySnapshoot.unpack(srcBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		iRet = stMineSnapshoot.unpack(srcBuf, cutVer);
		if (iRet != 0) {
			return iRet;
		}	
		return iRet;
	}
}
}
