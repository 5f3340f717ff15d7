/*
 * Protobuf-net message for one equipment record, with forty-three required fields at tags 1–43.
 * They cover type and quality codes, icon and name strings, four material ID/count pairs, price,
 * sale, experience and random-property ranges, combat stats, slot, score and a nextequip number.
 * Each int member keeps its value in the m_value of its own EvalueInit, created by a field
 * initializer, and the two strings use plain fields. ResEquipmentList carries many of these
 * records as a repeated field, and fields read from the data without a member here are kept in the
 * extension object.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Only ProtoMember-tagged properties are serialized. Tag numbers, not property order or names,
	/// identify fields in the bytes, so changing a number breaks existing data.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResEquipment")]
	public class ResEquipment : IExtensible
	{
		/// <summary>
		/// Created together with the object so every accessor can use m_value at once; each int
		/// member below repeats this pattern.
		/// </summary>
		private EvalueInit _ID = new EvalueInit();
		/// <summary>
		/// IsRequired writes the value even when it is 0. TwosComplement is plain varint encoding,
		/// so each negative number costs ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		/// <summary>
		/// type, majortype, racetype and qualityID are opaque int codes here; nothing in this class
		/// maps them to meanings or checks their range.
		/// </summary>
		private EvalueInit _type = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type.m_value; }
			set { _type.m_value = value; }
		}
		private EvalueInit _majortype = new EvalueInit();
		[ProtoMember(3, IsRequired = true, Name = @"majortype", DataFormat = DataFormat.TwosComplement)]
		public int majortype
		{
			get { return _majortype.m_value; }
			set { _majortype.m_value = value; }
		}
		private EvalueInit _racetype = new EvalueInit();
		[ProtoMember(4, IsRequired = true, Name = @"racetype", DataFormat = DataFormat.TwosComplement)]
		public int racetype
		{
			get { return _racetype.m_value; }
			set { _racetype.m_value = value; }
		}
		private EvalueInit _qualityID = new EvalueInit();
		[ProtoMember(5, IsRequired = true, Name = @"qualityID", DataFormat = DataFormat.TwosComplement)]
		public int qualityID
		{
			get { return _qualityID.m_value; }
			set { _qualityID.m_value = value; }
		}
		/// <summary>
		/// icon has no initializer, and neither does name below, so both are null until assigned or
		/// filled from the data, unlike the int members, which always have their storage object.
		/// </summary>
		private string _icon;
		[ProtoMember(6, IsRequired = true, Name = @"icon", DataFormat = DataFormat.Default)]
		public string icon
		{
			get { return _icon; }
			set { _icon = value; }
		}
		private EvalueInit _level = new EvalueInit();
		[ProtoMember(7, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level.m_value; }
			set { _level.m_value = value; }
		}
		private string _name;
		[ProtoMember(8, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// createTime is kept as a 32-bit int, and this class attaches no unit or conversion to it.
		/// </summary>
		private EvalueInit _createTime = new EvalueInit();
		[ProtoMember(9, IsRequired = true, Name = @"createTime", DataFormat = DataFormat.TwosComplement)]
		public int createTime
		{
			get { return _createTime.m_value; }
			set { _createTime.m_value = value; }
		}
		/// <summary>
		/// Tags 10–17 alternate a material ID and its count for four entries. Each pair is two
		/// independent ints, so nothing here links a count to its ID or rejects a count that has no
		/// ID.
		/// </summary>
		private EvalueInit _materialID1 = new EvalueInit();
		[ProtoMember(10, IsRequired = true, Name = @"materialID1", DataFormat = DataFormat.TwosComplement)]
		public int materialID1
		{
			get { return _materialID1.m_value; }
			set { _materialID1.m_value = value; }
		}
		private EvalueInit _material1Num = new EvalueInit();
		[ProtoMember(11, IsRequired = true, Name = @"material1Num", DataFormat = DataFormat.TwosComplement)]
		public int material1Num
		{
			get { return _material1Num.m_value; }
			set { _material1Num.m_value = value; }
		}
		private EvalueInit _materialID2 = new EvalueInit();
		[ProtoMember(12, IsRequired = true, Name = @"materialID2", DataFormat = DataFormat.TwosComplement)]
		public int materialID2
		{
			get { return _materialID2.m_value; }
			set { _materialID2.m_value = value; }
		}
		private EvalueInit _material2Num = new EvalueInit();
		[ProtoMember(13, IsRequired = true, Name = @"material2Num", DataFormat = DataFormat.TwosComplement)]
		public int material2Num
		{
			get { return _material2Num.m_value; }
			set { _material2Num.m_value = value; }
		}
		private EvalueInit _materialID3 = new EvalueInit();
		[ProtoMember(14, IsRequired = true, Name = @"materialID3", DataFormat = DataFormat.TwosComplement)]
		public int materialID3
		{
			get { return _materialID3.m_value; }
			set { _materialID3.m_value = value; }
		}
		private EvalueInit _material3Num = new EvalueInit();
		[ProtoMember(15, IsRequired = true, Name = @"material3Num", DataFormat = DataFormat.TwosComplement)]
		public int material3Num
		{
			get { return _material3Num.m_value; }
			set { _material3Num.m_value = value; }
		}
		private EvalueInit _materialID4 = new EvalueInit();
		[ProtoMember(16, IsRequired = true, Name = @"materialID4", DataFormat = DataFormat.TwosComplement)]
		public int materialID4
		{
			get { return _materialID4.m_value; }
			set { _materialID4.m_value = value; }
		}
		private EvalueInit _material4Num = new EvalueInit();
		[ProtoMember(17, IsRequired = true, Name = @"material4Num", DataFormat = DataFormat.TwosComplement)]
		public int material4Num
		{
			get { return _material4Num.m_value; }
			set { _material4Num.m_value = value; }
		}
		/// <summary>
		/// expWhenQualityUpgrade is read and written as-is; no value is derived from it in this
		/// class.
		/// </summary>
		private EvalueInit _expWhenQualityUpgrade = new EvalueInit();
		[ProtoMember(18, IsRequired = true, Name = @"expWhenQualityUpgrade", DataFormat = DataFormat.TwosComplement)]
		public int expWhenQualityUpgrade
		{
			get { return _expWhenQualityUpgrade.m_value; }
			set { _expWhenQualityUpgrade.m_value = value; }
		}
		/// <summary>
		/// Range bounds such as minRandomProp and maxRandomProp are separate fields. The class does
		/// not enforce min ≤ max, so any ordering must already hold in the data.
		/// </summary>
		private EvalueInit _minRandomProp = new EvalueInit();
		[ProtoMember(19, IsRequired = true, Name = @"minRandomProp", DataFormat = DataFormat.TwosComplement)]
		public int minRandomProp
		{
			get { return _minRandomProp.m_value; }
			set { _minRandomProp.m_value = value; }
		}
		private EvalueInit _maxRandomProp = new EvalueInit();
		[ProtoMember(20, IsRequired = true, Name = @"maxRandomProp", DataFormat = DataFormat.TwosComplement)]
		public int maxRandomProp
		{
			get { return _maxRandomProp.m_value; }
			set { _maxRandomProp.m_value = value; }
		}
		/// <summary>
		/// basePrice, the sell range at tags 22–23 and the price range at tags 37–38 are distinct
		/// fields. Reading minSellPrice never falls back to minPrice, and the reverse is also true.
		/// </summary>
		private EvalueInit _basePrice = new EvalueInit();
		[ProtoMember(21, IsRequired = true, Name = @"basePrice", DataFormat = DataFormat.TwosComplement)]
		public int basePrice
		{
			get { return _basePrice.m_value; }
			set { _basePrice.m_value = value; }
		}
		private EvalueInit _minSellPrice = new EvalueInit();
		[ProtoMember(22, IsRequired = true, Name = @"minSellPrice", DataFormat = DataFormat.TwosComplement)]
		public int minSellPrice
		{
			get { return _minSellPrice.m_value; }
			set { _minSellPrice.m_value = value; }
		}
		private EvalueInit _maxSellPrice = new EvalueInit();
		[ProtoMember(23, IsRequired = true, Name = @"maxSellPrice", DataFormat = DataFormat.TwosComplement)]
		public int maxSellPrice
		{
			get { return _maxSellPrice.m_value; }
			set { _maxSellPrice.m_value = value; }
		}
		/// <summary>
		/// The combat stats occupy tags 24–32 as plain ints with no scaling; a stored 150 is
		/// returned as 150.
		/// </summary>
		private EvalueInit _health = new EvalueInit();
		[ProtoMember(24, IsRequired = true, Name = @"health", DataFormat = DataFormat.TwosComplement)]
		public int health
		{
			get { return _health.m_value; }
			set { _health.m_value = value; }
		}
		private EvalueInit _physicsAttack = new EvalueInit();
		[ProtoMember(25, IsRequired = true, Name = @"physicsAttack", DataFormat = DataFormat.TwosComplement)]
		public int physicsAttack
		{
			get { return _physicsAttack.m_value; }
			set { _physicsAttack.m_value = value; }
		}
		private EvalueInit _magicAttack = new EvalueInit();
		[ProtoMember(26, IsRequired = true, Name = @"magicAttack", DataFormat = DataFormat.TwosComplement)]
		public int magicAttack
		{
			get { return _magicAttack.m_value; }
			set { _magicAttack.m_value = value; }
		}
		private EvalueInit _critical = new EvalueInit();
		[ProtoMember(27, IsRequired = true, Name = @"critical", DataFormat = DataFormat.TwosComplement)]
		public int critical
		{
			get { return _critical.m_value; }
			set { _critical.m_value = value; }
		}
		private EvalueInit _hit = new EvalueInit();
		[ProtoMember(28, IsRequired = true, Name = @"hit", DataFormat = DataFormat.TwosComplement)]
		public int hit
		{
			get { return _hit.m_value; }
			set { _hit.m_value = value; }
		}
		private EvalueInit _dodge = new EvalueInit();
		[ProtoMember(29, IsRequired = true, Name = @"dodge", DataFormat = DataFormat.TwosComplement)]
		public int dodge
		{
			get { return _dodge.m_value; }
			set { _dodge.m_value = value; }
		}
		/// <summary>
		/// This speed is an int field of the record and is unrelated to any float speed used by the
		/// animation scripts.
		/// </summary>
		private EvalueInit _speed = new EvalueInit();
		[ProtoMember(30, IsRequired = true, Name = @"speed", DataFormat = DataFormat.TwosComplement)]
		public int speed
		{
			get { return _speed.m_value; }
			set { _speed.m_value = value; }
		}
		private EvalueInit _physicsDefense = new EvalueInit();
		[ProtoMember(31, IsRequired = true, Name = @"physicsDefense", DataFormat = DataFormat.TwosComplement)]
		public int physicsDefense
		{
			get { return _physicsDefense.m_value; }
			set { _physicsDefense.m_value = value; }
		}
		private EvalueInit _magicDefense = new EvalueInit();
		[ProtoMember(32, IsRequired = true, Name = @"magicDefense", DataFormat = DataFormat.TwosComplement)]
		public int magicDefense
		{
			get { return _magicDefense.m_value; }
			set { _magicDefense.m_value = value; }
		}
		/// <summary>
		/// slot is an int code, and nothing here limits which values are accepted.
		/// </summary>
		private EvalueInit _slot = new EvalueInit();
		[ProtoMember(33, IsRequired = true, Name = @"slot", DataFormat = DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot.m_value; }
			set { _slot.m_value = value; }
		}
		/// <summary>
		/// score is stored directly rather than computed from the stat fields above.
		/// </summary>
		private EvalueInit _score = new EvalueInit();
		[ProtoMember(34, IsRequired = true, Name = @"score", DataFormat = DataFormat.TwosComplement)]
		public int score
		{
			get { return _score.m_value; }
			set { _score.m_value = value; }
		}
		/// <summary>
		/// nextequip is a plain int, and this class does not resolve it against any other record.
		/// </summary>
		private EvalueInit _nextequip = new EvalueInit();
		[ProtoMember(35, IsRequired = true, Name = @"nextequip", DataFormat = DataFormat.TwosComplement)]
		public int nextequip
		{
			get { return _nextequip.m_value; }
			set { _nextequip.m_value = value; }
		}
		/// <summary>
		/// The property named value does not shadow the setter's implicit parameter. Inside set,
		/// value is the incoming int, so _value.m_value = value stores the new number.
		/// </summary>
		private EvalueInit _value = new EvalueInit();
		[ProtoMember(36, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
		public int value
		{
			get { return _value.m_value; }
			set { _value.m_value = value; }
		}
		private EvalueInit _minPrice = new EvalueInit();
		[ProtoMember(37, IsRequired = true, Name = @"minPrice", DataFormat = DataFormat.TwosComplement)]
		public int minPrice
		{
			get { return _minPrice.m_value; }
			set { _minPrice.m_value = value; }
		}
		private EvalueInit _maxPrice = new EvalueInit();
		[ProtoMember(38, IsRequired = true, Name = @"maxPrice", DataFormat = DataFormat.TwosComplement)]
		public int maxPrice
		{
			get { return _maxPrice.m_value; }
			set { _maxPrice.m_value = value; }
		}
		/// <summary>
		/// minExp/maxExp and minDemandExp/maxDemandExp follow the same independent-bound rule as
		/// the other ranges.
		/// </summary>
		private EvalueInit _minExp = new EvalueInit();
		[ProtoMember(39, IsRequired = true, Name = @"minExp", DataFormat = DataFormat.TwosComplement)]
		public int minExp
		{
			get { return _minExp.m_value; }
			set { _minExp.m_value = value; }
		}
		private EvalueInit _maxExp = new EvalueInit();
		[ProtoMember(40, IsRequired = true, Name = @"maxExp", DataFormat = DataFormat.TwosComplement)]
		public int maxExp
		{
			get { return _maxExp.m_value; }
			set { _maxExp.m_value = value; }
		}
		private EvalueInit _minDemandExp = new EvalueInit();
		[ProtoMember(41, IsRequired = true, Name = @"minDemandExp", DataFormat = DataFormat.TwosComplement)]
		public int minDemandExp
		{
			get { return _minDemandExp.m_value; }
			set { _minDemandExp.m_value = value; }
		}
		private EvalueInit _maxDemandExp = new EvalueInit();
		[ProtoMember(42, IsRequired = true, Name = @"maxDemandExp", DataFormat = DataFormat.TwosComplement)]
		public int maxDemandExp
		{
			get { return _maxDemandExp.m_value; }
			set { _maxDemandExp.m_value = value; }
		}
		/// <summary>
		/// load uses tag 43, the highest here, so a new member needs a tag number that is not yet
		/// used.
		/// </summary>
		private EvalueInit _load = new EvalueInit();
		[ProtoMember(43, IsRequired = true, Name = @"load", DataFormat = DataFormat.TwosComplement)]
		public int load
		{
			get { return _load.m_value; }
			set { _load.m_value = value; }
		}
		/// <summary>
		/// Keeps fields read from the data that have no member here. Extensible.GetExtensionObject
		/// creates the holder only when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
