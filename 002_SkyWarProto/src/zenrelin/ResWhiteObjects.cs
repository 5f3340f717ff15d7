/*
 * Defines a protobuf-net contract with a single required int ID, field 1, held in the m_value of
 * an EvalueInit object, plus storage for unknown fields.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResWhiteObjects")]
	public  class ResWhiteObjects : global::ProtoBuf.IExtensible
	{
#region Fields
		private EvalueInit _ID = new EvalueInit();
		IExtension extensionObject;
#endregion
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// IsRequired means an ID of zero is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
	}
}

#pragma warning restore CS1591, CS0612
