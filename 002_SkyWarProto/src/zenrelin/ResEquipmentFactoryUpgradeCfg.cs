/*
 * Protobuf-net message for one upgrade level. It holds required ints ID (tag 1) and level (tag 2)
 * in EvalueInit storage, plus a repeated unlockEquipID list (tag 3) that is served from
 * EvalueListInt storage once it has items.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	[Serializable, ProtoContract(Name = @"ResEquipmentFactoryUpgradeCfg")]
	public class ResEquipmentFactoryUpgradeCfg : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		private EvalueInit _level = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level.m_value; }
			set { _level.m_value = value; }
		}
		private readonly List<int> _unlockEquipID = new List<int>();
		private EvalueListInt _unlockEquipIDEvalue = new EvalueListInt();
		[ProtoMember(3, Name = @"unlockEquipID", DataFormat = DataFormat.TwosComplement)]
		public List<int> unlockEquipID
		{
			// While the raw list is empty, the getter returns that list, so read items can be
			// added into it. For example, after [101, 102] arrives, the next get finds Count 2 and
			// an empty wrapper, builds an EvalueListInt from the raw list and returns its m_value.
			// Later gets then return that m_value directly.
			get
            {
                if(_unlockEquipID.Count == 0)
                    return _unlockEquipID;

                if(_unlockEquipIDEvalue.m_value.Count == 0)
                    _unlockEquipIDEvalue = new EvalueListInt(_unlockEquipID);

                return _unlockEquipIDEvalue.m_value;
            }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
