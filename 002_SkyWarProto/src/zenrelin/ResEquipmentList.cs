/*
 * Wraps a repeated field, tag 1, of ResEquipment messages. The list is created once and has no
 * setter, so protobuf-net fills it by adding entries to that same instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	[Serializable, ProtoContract(Name = @"ResEquipmentList")]
	public class ResEquipmentList : IExtensible
	{
		private readonly List<zenrelin.ResEquipment> _list = new List<zenrelin.ResEquipment>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<zenrelin.ResEquipment> list
		{
			get { return _list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
