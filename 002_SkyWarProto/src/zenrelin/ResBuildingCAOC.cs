/*
 * Config row mapping a command-centre level, stored as ID, to the number of troops allowed,
 * serialised by protobuf-net as required varint fields 1 and 2.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Troops allowed per command-centre level (ID is the level), in ascending level order.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResBuildingCAOC")]
	public class ResBuildingCAOC : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		private EvalueInit _TroopsNum = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"TroopsNum", DataFormat = DataFormat.TwosComplement)]
		public int TroopsNum
		{
			get { return _TroopsNum.m_value; }
			set { _TroopsNum.m_value = value; }
		}
		/// <summary>
		/// Holds fields that protobuf-net reads but no member maps, created only when
		/// createIfMissing asks for it.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
