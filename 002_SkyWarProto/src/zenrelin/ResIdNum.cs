/*
 * Protobuf-net message with required varint ints id (tag 1) and num (tag 2), each kept in its own
 * EvalueInit's m_value. It has the same field layout as ResCost under its own contract name, and
 * unknown fields go to the extension object.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	[Serializable, ProtoContract(Name = @"ResIdNum")]
	public class ResIdNum : IExtensible
	{
		private EvalueInit _id = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id.m_value; }
			set { _id.m_value = value; }
		}
		private EvalueInit _num = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num.m_value; }
			set { _num.m_value = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
