using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// The equipment slots of a hero kind, keyed by ResHero.Slot; Slot is indexed by ENUMSLOT.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResEquipSlot")]
	public class ResEquipSlot : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		private readonly List<ResSlotType> _Slot = new List<ResSlotType>();
		[ProtoMember(2, Name = @"Slot", DataFormat = DataFormat.Default)]
		public List<ResSlotType> Slot
		{
			get { return _Slot; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
