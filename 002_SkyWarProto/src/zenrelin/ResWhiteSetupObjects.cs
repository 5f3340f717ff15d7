/*
 * Defines a protobuf-net contract pairing a required int ID (field 1) with a required int Value
 * (field 2), each kept in the m_value of its own EvalueInit object.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResWhiteSetupObjects")]
	public  class ResWhiteSetupObjects : global::ProtoBuf.IExtensible
	{
#region Fields
		private EvalueInit _ID = new EvalueInit();
		private EvalueInit _Value = new EvalueInit();
		IExtension extensionObject;
#endregion
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
       
		/// <summary>
		/// Written even when zero because of IsRequired; as TwosComplement, a negative Value costs
		/// ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Value
		{
			get { return _Value.m_value; }
			set { _Value.m_value = value; }
		}
	}
}

#pragma warning restore CS1591, CS0612
