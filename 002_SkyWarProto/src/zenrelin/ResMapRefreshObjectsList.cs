/*
 * Holds a repeated field 1 of ResMapRefreshObjects entries, letting a full table of them travel as
 * one protobuf message.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResMapRefreshObjectsList")]
	public  class ResMapRefreshObjectsList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Created once and never replaced; deserializing into an existing instance appends to it,
		/// so clear it first to load a fresh table. An empty list adds no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::zenrelin.ResMapRefreshObjects> _list = new global::System.Collections.Generic.List<global::zenrelin.ResMapRefreshObjects>();
		[global::ProtoBuf.ProtoMember(1, Name="list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::zenrelin.ResMapRefreshObjects> list
		{
			get { return _list; }
		}
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

#pragma warning restore CS1591, CS0612
