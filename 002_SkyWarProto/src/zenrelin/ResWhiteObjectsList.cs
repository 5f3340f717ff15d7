/*
 * Carries a repeated field 1 of ResWhiteObjects entries so the set can be read or written as one
 * message.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResWhiteObjectsList")]
	public  class ResWhiteObjectsList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Only a getter is exposed, so protobuf-net adds each read entry to this list; items
		/// present before reading stay in front.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::zenrelin.ResWhiteObjects> _list = new global::System.Collections.Generic.List<global::zenrelin.ResWhiteObjects>();
		[global::ProtoBuf.ProtoMember(1, Name="list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::zenrelin.ResWhiteObjects> list
		{
			get { return _list; }
		}
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

#pragma warning restore CS1591, CS0612
