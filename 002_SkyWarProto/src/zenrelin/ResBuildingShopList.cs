/*
 * Wraps a repeated field, tag 1, of ResBuildingShop messages. The list is created once and has no
 * setter, so protobuf-net fills it by adding entries to that same instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	[Serializable, ProtoContract(Name = @"ResBuildingShopList")]
	public class ResBuildingShopList : IExtensible
	{
		private readonly List<zenrelin.ResBuildingShop> _list = new List<zenrelin.ResBuildingShop>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<zenrelin.ResBuildingShop> list
		{
			get { return _list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
