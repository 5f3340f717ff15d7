/*
 * Defines the request and response messages for building upgrades and equipment making, and turns
 * each one to and from a byte stream. Every class has the same four methods. The byte-array
 * overloads wrap the caller's array in a DrWriteBuf or DrReadBuf, call the buffer overload, and
 * report how much of the buffer was used. The buffer overloads first clamp cutVer to the class's
 * CURRVERSION. They then write or read the public fields in declaration order, stopping at the
 * first non-DR_NO_ERROR result. CSEquipGetCompleteRsp is the only message that contains another
 * packable object, a BackPacketMgr, which it packs into the same buffer and unpacks from it.
 */
using UnityEngine;
using System;

namespace SkyWarProto
{
	/// <summary>
	/// Response to an upgrade start. On the wire it holds nResult, then iUidBuilding, then
	/// uiTimeUpLevelStart. unpack reads these in exactly that order, so reordering or inserting a
	/// field must be done in both methods at once.
	/// </summary>
	[Serializable]
	public class CSBuildingUpLevelRsp : ProtoBase
	{
		/// <summary>
		/// Both members are 1, so the clamp in pack and unpack turns every cutVer into 1. Raising
		/// CURRVERSION raises that cap for this class only.
		/// </summary>
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		/// <summary>
		/// Declared short, so it goes through WriteInt16 and ReadInt16 while the other fields use
		/// the 32-bit calls. Changing its type means changing both calls.
		/// </summary>
		public	short		nResult; // 建筑存储结果，return _CS_ERR_SUCCESS 成功，others 错误值
		public	int		iUidBuilding; // 被升级建筑UID
		/// <summary>
		/// Unsigned, so it uses WriteUInt32 and ReadUInt32 rather than the Int32 pair.
		/// </summary>
		public	uint		uiTimeUpLevelStart; // 升级开始时间

		public CSBuildingUpLevelRsp()
			{
			}

		/// <summary>
		/// Returns DR_NO_ERROR and touches no field. The fields keep the C# defaults (zero) or
		/// whatever values were assigned earlier.
		/// </summary>
		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		/// <summary>
		/// usedSize is assigned after the inner pack returns, whether or not it succeeded. On
		/// failure, the caller gets the temporary buffer's count up to the failing write.
		/// </summary>
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			// Clamp example: cutVer 0 (the default) becomes 1, cutVer 3 is above 1 and becomes 1,
			// and cutVer 1 is kept.
			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			// Each write is checked right away. A failure returns before later fields are written,
			// which leaves a partial message in dstBuf.
			errCode = dstBuf.WriteInt16(nResult);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteUInt32(uiTimeUpLevelStart);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			// Only reached when all three writes succeeded, so the value returned here is
			// DR_NO_ERROR.
			return errCode; 
		}

		/// <summary>
		/// Mirrors the pack wrapper. usedSize comes from the DrReadBuf wrapped around the caller's
		/// array, and it is set on both the success and the error path.
		/// </summary>
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Fills this instance in place. If a read fails, fields read before it may already hold
		/// new values, and later fields keep whatever they held before the call.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			// The first read consumes the short nResult. Reading it with ReadInt32 would shift
			// every later field.
			errCode = srcBuf.ReadInt16(ref nResult);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadUInt32(ref uiTimeUpLevelStart);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Request to finish an upgrade. Its whole body is the single building UID.
	/// </summary>
	[Serializable]
	public class CSBuildingUpLevelCompleteReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 被升级建筑UID

		public CSBuildingUpLevelCompleteReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// With one field, the result of that single write is the result of the whole pack.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			// The only field, written with WriteInt32.
			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// A single ReadInt32. A source buffer too short for it yields the reader's error code, and
		/// iUidBuilding may be left unchanged.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Response to upgrade completion. It starts with the same nResult and iUidBuilding as
	/// CSBuildingUpLevelRsp, but its third field is the signed iCurLevel, not an unsigned time.
	/// </summary>
	[Serializable]
	public class CSBuildingUpLevelCompleteRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	short		nResult; // 建筑存储结果，return _CS_ERR_SUCCESS 成功，others 错误值
		public	int		iUidBuilding; // 被升级建筑UID
		/// <summary>
		/// The third field on the wire. It is signed, so it uses WriteInt32 and ReadInt32.
		/// </summary>
		public	int		iCurLevel; // 升级完成后的当前等级

		public CSBuildingUpLevelCompleteRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			// Order: short result, building UID, new level. unpack below must match it.
			errCode = dstBuf.WriteInt16(nResult);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCurLevel);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			// Reads back in the same three-step order that pack wrote.
			errCode = srcBuf.ReadInt16(ref nResult);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCurLevel);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Request for an immediate upgrade. Its payload has the same shape as
	/// CSBuildingUpLevelCompleteReq, one int. Nothing in the bytes tells the two apart, so the
	/// receiver must already know which class to unpack into.
	/// </summary>
	[Serializable]
	public class CSImUpLevelReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID

		public CSImUpLevelReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// The clamp and the single write follow the same pattern as the other one-field requests.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Immediate-upgrade response. Unlike the other upgrade responses it has no nResult field, so
	/// the stream starts directly with the building UID.
	/// </summary>
	[Serializable]
	public class CSImUpLevelRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iCurLevel; // 升级完成后的当前等级

		public CSImUpLevelRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Writes two ints: the building UID, then the level after the upgrade.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCurLevel);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Reads two ints in pack's order. A failure on the second leaves iUidBuilding already
		/// updated.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCurLevel);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Request to cancel an upgrade. It carries only the building UID.
	/// </summary>
	[Serializable]
	public class CSCancelUpLevelReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 被升级建筑UID

		public CSCancelUpLevelReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// cutVer ends up as 1 here too.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// One ReadInt32 fills iUidBuilding.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Response to a cancelled upgrade. Its wire shape is the same as CSImUpLevelRsp, two ints, but
	/// here iCurLevel holds the level left after the cancel.
	/// </summary>
	[Serializable]
	public class CSCancelUpLevelRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 被升级建筑UID
		public	int		iCurLevel; // 升级取消后剩余的等级

		public CSCancelUpLevelRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Writes the building UID first, then the remaining level.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCurLevel);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Same two reads as pack's writes, each checked before the next.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCurLevel);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Request to make equipment. It sends three ints in order: building UID, equipment config id,
	/// then the lock building config id.
	/// </summary>
	[Serializable]
	public class CSEquipMakeReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iCfgIDEquip; // 要生产的装备id
		public	int		iLockBuildingCfgID; // 锁定建筑id

		public CSEquipMakeReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// The three writes follow declaration order, and iLockBuildingCfgID comes last.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iLockBuildingCfgID);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// unpack reads the same three ints. A short buffer can stop after the first or second,
		/// with the remaining fields unchanged.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iLockBuildingCfgID);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Response to a make request. It holds two ints: the building UID, then the equipment config
	/// id.
	/// </summary>
	[Serializable]
	public class CSEquipMakeRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iCfgIDEquip; // 生产完成后的装备id

		public CSEquipMakeRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Two writes. The second runs only if the first returned DR_NO_ERROR.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Reads the two ints back in pack's order.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Immediate-make request. Its layout is CSEquipMakeReq without the trailing lock field, so it
	/// is two ints.
	/// </summary>
	[Serializable]
	public class CSImMakeReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iCfgIDEquip; // 要生产的装备id

		public CSImMakeReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Writes the building UID, then the equipment config id.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Each read result is checked before the next read.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Immediate-make response. Its second field is the made equipment's UID (iUidEquip), not a
	/// config id, though both go on the wire as Int32.
	/// </summary>
	[Serializable]
	public class CSImMakeRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iUidEquip; // 生产完成后的装备UID

		public CSImMakeRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Writes iUidBuilding, then iUidEquip.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iUidEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Reads the two ints in pack's order.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iUidEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Request to cancel one queued make. It sends the building UID, the queue index and the
	/// equipment config id at that index, as three ints in that order.
	/// </summary>
	[Serializable]
	public class CSCancelMakeReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iIdx; // 队列中的下标
		public	int		iCfgIDEquip; // 队列中该位置的装备Id

		public CSCancelMakeReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Both the index and the config id are written, so the receiver gets both values to work
		/// with.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iIdx);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// The three reads mirror pack. A failure partway through leaves the rest of the fields as
		/// they were.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iIdx);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iCfgIDEquip);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Cancel-make response. It holds two ints followed by the unsigned start time of the first
	/// item still being made.
	/// </summary>
	[Serializable]
	public class CSCancelMakeRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iIdx; // 队列中的下标
		/// <summary>
		/// The last field, written and read with the UInt32 calls.
		/// </summary>
		public	uint		uiTimeMakeStart; // 队列中第一个正在制造的装备开始制造时间

		public CSCancelMakeRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// Writes the building UID, the queue index, then the unsigned time.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iIdx);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteUInt32(uiTimeMakeStart);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// ReadUInt32 for the third field matches the WriteUInt32 in pack.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iIdx);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadUInt32(ref uiTimeMakeStart);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Request to collect a finished item. It holds two ints: the building UID, then the item UID.
	/// </summary>
	[Serializable]
	public class CSEquipGetCompleteReq : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iUidGood; // 装备UID

		public CSEquipGetCompleteReq()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// The write order, building then item, must match the order unpack reads.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iUidGood);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Reads the building UID, then iUidGood, stopping at the first error.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iUidGood);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}

	/// <summary>
	/// Collect response. After two ints it carries a whole BackPacketMgr, whose own pack and unpack
	/// methods write and read into the same buffer stream.
	/// </summary>
	[Serializable]
	public class CSEquipGetCompleteRsp : ProtoBase
	{
		private enum VERSION : int
			{
			BASEVERSION	= 1,
			CURRVERSION	= 1,
			}
		public	int		iUidBuilding; // 建筑物UID
		public	int		iUidGood; // 装备UID		
		/// <summary>
		/// Created by the field initializer, so pack and unpack can call into it straight away.
		/// unpack fills this existing instance rather than replacing it, which requires that it not
		/// be set to null.
		/// </summary>
		public	BackPacketMgr		stBackPacketMgr = new BackPacketMgr(); // 领取装备后的背包状态

		public CSEquipGetCompleteRsp()
			{
			}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;
			return errCode;
		}

		/// <summary>
		/// usedSize includes whatever stBackPacketMgr wrote, since it writes into the same
		/// temporary DrWriteBuf.
		/// </summary>
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf tempBuf = new DrWriteBuf(buffer, size);

			DrError.ErrorType tempErrCode = pack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();

			return tempErrCode;
		}
		
		/// <summary>
		/// The clamped cutVer, always 1 here, is the value forwarded to the nested pack.
		/// </summary>
		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || (((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}


			errCode = dstBuf.WriteInt32(iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = dstBuf.WriteInt32(iUidGood);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			// The nested object writes right after the two ints. Its error code is returned
			// unchanged, just like a failed field write.
			errCode = stBackPacketMgr.pack(dstBuf, cutVer);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}


			return errCode; 
		}

		/// <summary>
		/// The count read back into usedSize covers the two ints plus all bytes consumed by the
		/// nested unpack.
		/// </summary>
		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf tempBuf = new DrReadBuf(buffer, size);

			DrError.ErrorType tempErrCode = unpack(tempBuf, cutVer);

			usedSize = tempBuf.GetUsedSize();
	
			return tempErrCode;
		}
		
		/// <summary>
		/// Reads the two ints, then hands the same srcBuf to the nested object.
		/// </summary>
		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{

		    DrError.ErrorType errCode = DrError.ErrorType.DR_NO_ERROR;

			if ((0 == cutVer) || 	(((int)(VERSION.CURRVERSION)) < cutVer))
			{
				cutVer = (uint)(VERSION.CURRVERSION);
			}

			errCode = srcBuf.ReadInt32(ref iUidBuilding);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			errCode = srcBuf.ReadInt32(ref iUidGood);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}
			// Starts reading where iUidGood ended. If it fails, the two ints are already set and
			// the error code from BackPacketMgr is passed back to the caller.
			errCode = stBackPacketMgr.unpack(srcBuf, cutVer);
			if (errCode != DrError.ErrorType.DR_NO_ERROR)
			{
			    return errCode;
			}

			return errCode; 
		}		
	}
}
