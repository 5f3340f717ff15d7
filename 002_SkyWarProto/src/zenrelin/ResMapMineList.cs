/*
 * Wraps a repeated field 1 of ResMapMine messages so a whole table of them can be read or written
 * as one protobuf message.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResMapMineList")]
	public  class ResMapMineList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly with no setter, so protobuf-net fills this same list on reading, appending to
		/// any items already in it; an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::zenrelin.ResMapMine> _list = new global::System.Collections.Generic.List<global::zenrelin.ResMapMine>();
		[global::ProtoBuf.ProtoMember(1, Name="list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::zenrelin.ResMapMine> list
		{
			get { return _list; }
		}
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

#pragma warning restore CS1591, CS0612
