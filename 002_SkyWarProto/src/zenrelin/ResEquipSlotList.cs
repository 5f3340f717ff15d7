using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Table of ResEquipSlot rows, in file order; protobuf-net fills the get-only list in place.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResEquipSlotList")]
	public class ResEquipSlotList : IExtensible
	{
		private readonly List<ResEquipSlot> _list = new List<ResEquipSlot>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<ResEquipSlot> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
