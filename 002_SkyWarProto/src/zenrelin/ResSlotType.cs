/*
 * Protobuf-net contract for one equipment slot row. It holds a repeated int list of accepted types
 * in field 1, a required unlock level and icon in fields 2 and 3, and keeps unknown fields through
 * the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// One equipment slot: the equipment types it takes, the hero level that unlocks it, its icon.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResSlotType")]
	public class ResSlotType : IExtensible
	{
		private readonly List<int> _type = new List<int>();
		private EvalueListInt _typeEvalue = new EvalueListInt();
		[ProtoMember(1, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public List<int> type
		{
			// With no setter, the list can only be filled through this getter. While _type is
			// empty the getter returns _type itself, so items added to it land in _type. Once
			// _type holds, say, types 3 and 5, the first read builds _typeEvalue from it, and
			// every later read returns _typeEvalue.m_value instead.
			get
			{
				if (_type.Count == 0) return _type;
				if (_typeEvalue.m_value.Count == 0) _typeEvalue = new EvalueListInt(_type);
				return _typeEvalue.m_value;
			}
		}
		private EvalueInit _UnlockLevel = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"UnlockLevel", DataFormat = DataFormat.TwosComplement)]
		public int UnlockLevel
		{
			get { return _UnlockLevel.m_value; }
			set { _UnlockLevel.m_value = value; }
		}
		private string _Icon;
		[ProtoMember(3, IsRequired = true, Name = @"Icon", DataFormat = DataFormat.Default)]
		public string Icon
		{
			get { return _Icon; }
			set { _Icon = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
