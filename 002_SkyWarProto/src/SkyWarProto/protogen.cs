/*
 * Message classes that write their fields to DrWriteBuf and read them from DrReadBuf in a fixed
 * order, plus ProtoBase, which gives each message a deep Clone. Each byte-array overload wraps the
 * buffer, hands off to the stream overload and reports the buffer's used size through usedSize.
 * Each step stops at the first nonzero error code, so later fields are left unwritten or unread.
 * DecorationMgr nests DecorationUnit records behind a count and passes the version down to them.
 */
using System;

namespace SkyWarProto
{
	using System.Collections.Generic;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.IO;
	/// <summary>
	/// The wire order is uiUid, uiIcon, szName, iLevel, iPower, iBuild. unpack must read in exactly
	/// this order.
	/// </summary>
	[Serializable]
	public class RankRoleInfo : ProtoBase
	{
		public RankRoleInfo()
		{
		}

# region Read And Write
		private enum VERSION // auto gengerated
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		/// <summary>
		/// Does no work and always returns DR_NO_ERROR.
		/// </summary>
		public DrError.ErrorType construct()
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			
			return res;
		}

		/// <summary>
		/// usedSize is assigned after the inner pack even when it fails, so it shows how much of
		/// the buffer was used at that point.
		/// </summary>
		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = (uint)0)
		{
			DrWriteBuf dstbuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType res = pack(dstbuf, cutVer);

			usedSize = dstbuf.GetUsedSize();

			return res;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = (uint)0)
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			// A cutVer of 0, or one above CURRVERSION, is clamped to CURRVERSION (1), so 0 means
			// the current version.
			if( cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)

			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			res = dstBuf.WriteUInt32(uiUid); // uuid
			if (res != 0) 
			{
				return res;
			}

			res = dstBuf.WriteUInt32(uiIcon); // icon id
			if (res != 0) 
			{
				return res;
			}

			// WriteString and ReadString both receive the limit 32, which matches the Len note on
			// szName. Both sides must keep the same limit and the same order, or every later field
			// is misread.
			res = dstBuf.WriteString(szName, 32); // name
			if (res != 0) 
			{
				return res;
			}

			res = dstBuf.WriteInt32(iLevel); // level
			if (res != 0) 
			{
				return res;
			}

			res = dstBuf.WriteInt32(iPower); // pvp power
			if (res != 0) 
			{
				return res;
			}

			res = dstBuf.WriteInt32(iBuild); // building level
			if (res != 0) 
			{
				return res;
			}

			return res;
		}

		public DrError.ErrorType unpack(byte[] srcbuffer, int size, ref int usedSize, uint cutVer = (uint)0)
		{
			DrReadBuf srcBuf = new DrReadBuf(srcbuffer, size);
			DrError.ErrorType res = unpack(srcBuf, cutVer);

			usedSize = srcBuf.GetUsedSize();

			return res;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = (uint)0)
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			
			if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) 
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			

			// These reads mirror the writes in pack one for one. Reordering either side shifts
			// every field after the change.
			res = srcBuf.ReadUInt32(ref uiUid); // uuid
			if (res !=  0) 
			{
				return res;
			}

			res = srcBuf.ReadUInt32(ref uiIcon); // icon id
			if (res !=  0) 
			{
				return res;
			}

			res = srcBuf.ReadString(ref szName, 32); // name
			if (res !=  0) 
			{
				return res;
			}

			res = srcBuf.ReadInt32(ref iLevel); // level
			if (res !=  0) 
			{
				return res;
			}

			res = srcBuf.ReadInt32(ref iPower); // pvp power
			if (res !=  0) 
			{
				return res;
			}

			res = srcBuf.ReadInt32(ref iBuild); // building level
			if (res !=  0) 
			{
				return res;
			}

			return res;
		}
# endregion
		public uint uiUid;

		public uint uiIcon;

		/// <summary>
		/// szName starts as an empty string rather than null.
		/// </summary>
		public string szName = string.Empty; // Len = 32

		public Int32 iLevel;

		public Int32 iPower;

		public Int32 iBuild;

	}

	/// <summary>
	/// Holds two Int32 fields, packed and unpacked in the order iID then iValue.
	/// </summary>
	[Serializable]
	public class DecorationUnit : ProtoBase
	{
		public DecorationUnit()
		{
		}

# region Read And Write
		private enum VERSION // auto gengerated
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			
			return res;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = (uint)0)
		{
			DrWriteBuf dstbuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType res = pack(dstbuf, cutVer);

			usedSize = dstbuf.GetUsedSize();

			return res;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = (uint)0)
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			if( cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)

			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			res = dstBuf.WriteInt32(iID); // 装饰物id
			if (res != 0) 
			{
				return res;
			}

			res = dstBuf.WriteInt32(iValue); // 建造值
			if (res != 0) 
			{
				return res;
			}

			return res;
		}

		public DrError.ErrorType unpack(byte[] srcbuffer, int size, ref int usedSize, uint cutVer = (uint)0)
		{
			DrReadBuf srcBuf = new DrReadBuf(srcbuffer, size);
			DrError.ErrorType res = unpack(srcBuf, cutVer);

			usedSize = srcBuf.GetUsedSize();

			return res;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = (uint)0)
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			
			if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) 
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			

			res = srcBuf.ReadInt32(ref iID); // 装饰物id
			if (res !=  0) 
			{
				return res;
			}

			res = srcBuf.ReadInt32(ref iValue); // 建造值
			if (res !=  0) 
			{
				return res;
			}

			return res;
		}
# endregion
		/// <summary>
		/// 装饰物id
		/// </summary>
		public Int32 iID;

		/// <summary>
		/// 建造值
		/// </summary>
		public Int32 iValue;

	}

	/// <summary>
	/// The wire layout is an Int32 count followed by that many DecorationUnit records.
	/// </summary>
	[Serializable]
	public class DecorationMgr : ProtoBase
	{
		public DecorationMgr()
		{
		}

# region Read And Write
		private enum VERSION // auto gengerated
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			
			return res;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = (uint)0)
		{
			DrWriteBuf dstbuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType res = pack(dstbuf, cutVer);

			usedSize = dstbuf.GetUsedSize();

			return res;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = (uint)0)
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			if( cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)

			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

			// The loop count comes from iDecorationListRef, not from the list size, so it must not
			// exceed astDecorationList.Count. For example, a count of 3 with only 2 entries throws
			// at i = 2.
			res = dstBuf.WriteInt32(iDecorationListRef); // 装饰物数量
			if (res != 0) 
			{
				return res;
			}
			for (int i = 0; i < iDecorationListRef; ++i)
			{
				// The already clamped cutVer is passed on, so the nested units use the same
				// version as their container.
				res = astDecorationList[i].pack(dstBuf, cutVer); // 装饰物信息
				if (res != 0) 
				{
					return res;
				}
			}

			return res;
		}

		public DrError.ErrorType unpack(byte[] srcbuffer, int size, ref int usedSize, uint cutVer = (uint)0)
		{
			DrReadBuf srcBuf = new DrReadBuf(srcbuffer, size);
			DrError.ErrorType res = unpack(srcBuf, cutVer);

			usedSize = srcBuf.GetUsedSize();

			return res;
		}

		public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = (uint)0)
		{
			DrError.ErrorType res = DrError.ErrorType.DR_NO_ERROR;
			
			if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) 
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			

			res = srcBuf.ReadInt32(ref iDecorationListRef); // 装饰物数量
			if (res !=  0) 
			{
				return res;
			}
			// Clearing first makes unpack replace the list instead of appending to it. If an error
			// occurs partway, the list keeps the entries read so far, including the one that
			// failed.
			astDecorationList.Clear();
			for (int i=0; i<iDecorationListRef; ++i)
			{
				astDecorationList.Add(new DecorationUnit());

				res = astDecorationList[i].unpack(srcBuf, cutVer); // 装饰物信息
				if (res !=  0) 
				{
					return res;
				}
			}

			return res;
		}
# endregion
		/// <summary>
		/// 装饰物数量
		/// </summary>
		public Int32 iDecorationListRef;

		/// <summary>
		/// 装饰物信息
		/// </summary>
		public List<DecorationUnit> astDecorationList = new List<DecorationUnit>();

	}

	/// <summary>
	/// Base of all message classes here. Its Clone relies on every subclass being marked
	/// [Serializable].
	/// </summary>
	[Serializable]
	public class ProtoBase : ICloneable
	{
		public ProtoBase()
		{
		}

		/// <summary>
		/// Makes a deep copy by serializing to a memory stream with BinaryFormatter and reading it
		/// back. Every field type reached must therefore be serializable. Callers receive object
		/// and must cast it.
		/// </summary>
		public object Clone()
		{ 
			MemoryStream memStream = new MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter(); 
			binaryFormatter.Serialize(memStream, this); 
			// The stream is rewound so that Deserialize reads from the start of what was just
			// written.
			memStream.Seek(0, SeekOrigin.Begin); 
			object clonedObj = binaryFormatter.Deserialize(memStream); 
			memStream.Close(); 
			return clonedObj; 
		}
	}

}
