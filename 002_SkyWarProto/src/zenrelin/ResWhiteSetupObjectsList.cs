/*
 * Wraps a repeated field 1 of ResWhiteSetupObjects pairs so the whole set travels as one protobuf
 * message.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResWhiteSetupObjectsList")]
	public  class ResWhiteSetupObjectsList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly and never null, so callers can add to it directly; reading into an existing
		/// instance appends after any entries already there.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::zenrelin.ResWhiteSetupObjects> _list = new global::System.Collections.Generic.List<global::zenrelin.ResWhiteSetupObjects>();
		[global::ProtoBuf.ProtoMember(1, Name="list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::zenrelin.ResWhiteSetupObjects> list
		{
			get { return _list; }
		}
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

#pragma warning restore CS1591, CS0612
