/*
 * Defines protobuf-net message classes for game configuration tables such as constants, items,
 * equipment types, upgrades, text, resource outputs and hero attributes, plus ...List classes
 * whose only member is a repeated field with tag 1 holding the rows. Some rows nest other
 * messages: Area inside ResHomeBaseUpgrade, and lists of BuildLimit, ResEquipTypeItem or ResCost.
 * Every int property here keeps no int of its own; it forwards to the m_value of a per-property
 * EvalueInit, or EvalueListInt for building_type_limit, so the serializer and callers see plain
 * ints and lists. Every class implements IExtensible, so fields the contracts do not declare are
 * kept in extensionObject and written back out. Every collection is get-only and created by a
 * field initializer, so deserialization fills it in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace zenrelin
{
	/// <summary>
	/// All items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResEquipmentFactoryUpgradeCfgList")]
	public class ResEquipmentFactoryUpgradeCfgList : IExtensible
	{
		/// <summary>
		/// Holds fields that protobuf-net read but that no ProtoMember here declares; it stays null
		/// until GetExtensionObject is called with createIfMissing set to true.
		/// </summary>
		private IExtension extensionObject;	
		/// <summary>
		/// protobuf-net builds instances through this parameterless constructor, so the field
		/// initializers, including the list below, have run before any bytes are read.
		/// </summary>
		public ResEquipmentFactoryUpgradeCfgList() {}
		
		/// <summary>
		/// Readonly and created up front because the property has no setter: protobuf-net appends
		/// each decoded row into this same list. Merging a second payload into an existing instance
		/// therefore adds its rows after the ones already there instead of replacing them.
		/// </summary>
		private readonly System.Collections.Generic.List<ResEquipmentFactoryUpgradeCfg> _list = new System.Collections.Generic.List<ResEquipmentFactoryUpgradeCfg>();
		/// <summary>
		/// Tag 1 is what goes on the wire; the Name string only labels the field in schemas.
		/// Renumbering a tag in any class here makes existing data decode into the wrong member or
		/// into the extension store.
		/// </summary>
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResEquipmentFactoryUpgradeCfg> list
		{
			get { return _list; }
		}

		/// <summary>
		/// Explicit interface implementation, so it is reachable only through IExtensible.
		/// Extensible.GetExtensionObject returns the stored extension and allocates it into
		/// extensionObject only when createIfMissing is true; with false on an object that read no
		/// unknown fields it can return null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A configuration of a number value
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResConstant")]
	public class ResConstant : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// TwosComplement writes the int as a plain varint: 300 takes two bytes, but a negative
		/// such as -1 takes ten, where ZigZag would take one. IsRequired = true makes protobuf-net
		/// write the field even when the value is 0. Changing the format changes the bytes and
		/// breaks existing data.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		/// <summary>
		/// The wrapper is created by its initializer before the constructor body runs, so the
		/// property can reach m_value on a freshly built row before any value has been set.
		/// </summary>
		private EvalueInit _ID = new EvalueInit();

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "Value", DataFormat = DataFormat.TwosComplement)]
		public int Value { get { return _Value.m_value; } set { _Value.m_value = value; } }
		private EvalueInit _Value = new EvalueInit();

		/// <summary>
		/// Needed so protobuf-net can create rows while filling ResConstantList.list.
		/// </summary>
		public ResConstant() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// All items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResConstantList")]
	public class ResConstantList : IExtensible
	{
		private IExtension extensionObject;	
		public ResConstantList() {}
		
		private readonly System.Collections.Generic.List<ResConstant> _list = new System.Collections.Generic.List<ResConstant>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResConstant> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A piece of equiptype information
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResEquipTypeItem")]
	public class ResEquipTypeItem : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
		public int id { get { return _id.m_value; } set { _id.m_value = value; } }
		private EvalueInit _id = new EvalueInit();

		/// <summary>
		/// Starts null, unlike ResItem.describe, which starts as string.Empty; only a payload
		/// carrying field 2 or a caller's assignment gives it a value.
		/// </summary>
		private string _name;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name", DataFormat = DataFormat.Default)]
		public string name { get { return _name; } set { _name = value; } }

		public ResEquipTypeItem() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A equiptype configuration
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResEquiptype")]
	public class ResEquiptype : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		/// <summary>
		/// Tag 2 carries each ResEquipTypeItem as its own nested message, one per element; the list
		/// keeps them in the order they were read.
		/// </summary>
		private readonly System.Collections.Generic.List<ResEquipTypeItem> _equiptype = new System.Collections.Generic.List<ResEquipTypeItem>();
		[ProtoMember(2, Name=@"equiptype", DataFormat = DataFormat.Default)]
		public List<ResEquipTypeItem> equiptype
		{
			get { return _equiptype; }
		}

		public ResEquiptype() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// All items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResEquiptypeList")]
	public class ResEquiptypeList : IExtensible
	{
		private IExtension extensionObject;	
		public ResEquiptypeList() {}
		
		/// <summary>
		/// Same get-only pattern as every list wrapper here; decoded ResEquiptype rows are appended
		/// in order of arrival.
		/// </summary>
		private readonly System.Collections.Generic.List<ResEquiptype> _list = new System.Collections.Generic.List<ResEquiptype>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResEquiptype> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A commodity item
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResItem")]
	public class ResItem : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		/// <summary>
		/// name and icon are both required strings that start null, so a row built by hand needs
		/// both assigned before it is written out.
		/// </summary>
		private string _name;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name", DataFormat = DataFormat.Default)]
		public string name { get { return _name; } set { _name = value; } }

		private string _icon;
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name = "icon", DataFormat = DataFormat.Default)]
		public string icon { get { return _icon; } set { _icon = value; } }

		[ProtoBuf.ProtoMember(4, IsRequired = true, Name = "qualityID", DataFormat = DataFormat.TwosComplement)]
		public int qualityID { get { return _qualityID.m_value; } set { _qualityID.m_value = value; } }
		private EvalueInit _qualityID = new EvalueInit();

		[ProtoBuf.ProtoMember(5, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type { get { return _type.m_value; } set { _type.m_value = value; } }
		private EvalueInit _type = new EvalueInit();

		/// <summary>
		/// DefaultValue("") and the string.Empty initializer agree: protobuf-net leaves field 6 out
		/// when describe equals "", and a reader that finds it absent keeps the initial
		/// string.Empty, so "" comes back as "". If the two disagreed, an omitted value would come
		/// back as the initializer's value instead.
		/// </summary>
		[DefaultValue("")]
		[ProtoBuf.ProtoMember(6, IsRequired = false, Name = "describe", DataFormat = DataFormat.Default)]
		public string describe { get { return _describe; } set { _describe = value; } }
		private string _describe = string.Empty;
		
		/// <summary>
		/// Not required and defaulting to 0, so a row with attr0 = 0 is written without field 7. On
		/// read, the absent field leaves whatever the newly constructed EvalueInit holds, so a
		/// round trip returns 0 only if that wrapper starts at 0.
		/// </summary>
		[DefaultValue(0)]
		[ProtoBuf.ProtoMember(7, IsRequired = false, Name = "attr0", DataFormat = DataFormat.TwosComplement)]
		public int attr0 { get { return _attr0.m_value; } set { _attr0.m_value = value; } }
		private EvalueInit _attr0 = new EvalueInit();

		/// <summary>
		/// Same rule as attr0: an isuse of 0 is left out of the bytes, and reading it back depends
		/// on the wrapper's starting value.
		/// </summary>
		[DefaultValue(0)]
		[ProtoBuf.ProtoMember(8, IsRequired = false, Name = "isuse", DataFormat = DataFormat.TwosComplement)]
		public int isuse { get { return _isuse.m_value; } set { _isuse.m_value = value; } }
		private EvalueInit _isuse = new EvalueInit();

		public ResItem() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// All items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResItemList")]
	public class ResItemList : IExtensible
	{
		private IExtension extensionObject;	
		public ResItemList() {}
		
		private readonly System.Collections.Generic.List<ResItem> _list = new System.Collections.Generic.List<ResItem>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResItem> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Used as ResHomeBaseUpgrade.scene; X and Y are both required, so a value of 0 is still
	/// written.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Area")]
	public class Area : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
		public int X { get { return _X.m_value; } set { _X.m_value = value; } }
		private EvalueInit _X = new EvalueInit();

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
		public int Y { get { return _Y.m_value; } set { _Y.m_value = value; } }
		private EvalueInit _Y = new EvalueInit();

		public Area() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Rows of this pair fill ResHomeBaseUpgrade.building_limit; lv and num are both required ints.
	/// </summary>
	[Serializable, ProtoContract(Name=@"BuildLimit")]
	public class BuildLimit : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "lv", DataFormat = DataFormat.TwosComplement)]
		public int lv { get { return _lv.m_value; } set { _lv.m_value = value; } }
		private EvalueInit _lv = new EvalueInit();

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "num", DataFormat = DataFormat.TwosComplement)]
		public int num { get { return _num.m_value; } set { _num.m_value = value; } }
		private EvalueInit _num = new EvalueInit();

		public BuildLimit() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A piece of resource upgrade information
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResHomeBaseUpgrade")]
	public class ResHomeBaseUpgrade : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "visitor_max", DataFormat = DataFormat.TwosComplement)]
		public int visitor_max { get { return _visitor_max.m_value; } set { _visitor_max.m_value = value; } }
		private EvalueInit _visitor_max = new EvalueInit();

		/// <summary>
		/// A nested message reference that starts null; it is set only when the data carries field
		/// 3 or a caller assigns it, so code building rows by hand must supply one.
		/// </summary>
		private Area _scene;
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name = "scene", DataFormat = DataFormat.Default)]
		public Area scene { get { return _scene; } set { _scene = value; } }

		/// <summary>
		/// Raw list that deserialization appends into; the building_type_limit getter decides
		/// whether callers see this list or the wrapper's.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _building_type_limit = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Not readonly because the getter replaces this instance with one built from the raw list;
		/// the getter checks its m_value.Count on every read of a non-empty raw list.
		/// </summary>
		private EvalueListInt _building_type_limitEvalue = new EvalueListInt ();
		/// <summary>
		/// IsPacked is not set, so each element goes out as its own tag-4 varint rather than one
		/// packed block; switching to packed changes the bytes.
		/// </summary>
		[ProtoMember(4, Name=@"building_type_limit", DataFormat = DataFormat.TwosComplement)]
		public List<int> building_type_limit
		{
			// Reads the property by two cases. A fresh row reading [3, 5]: while the raw list is
			// empty the getter returns it, so the values land there. On the first read after that,
			// Count is 2 and the wrapper's list is empty, so a new EvalueListInt is built from the
			// raw list and its m_value is returned.
			get 
			{
				// An empty raw list is returned itself, so anything that appends to the result,
				// protobuf-net while decoding tag 4 among them, fills _building_type_limit rather
				// than the wrapper.
				if(0 == _building_type_limit.Count)
				{
					return _building_type_limit;
				}
				
				// The wrapper is rebuilt only while its m_value is empty; once it holds entries,
				// later reads return it without rebuilding.
				if(0 == _building_type_limitEvalue.m_value.Count)
				{
					// Replacing the instance rather than filling the old one is why the field
					// cannot be readonly.
					_building_type_limitEvalue = new EvalueListInt(_building_type_limit);
				}
				
				// Once the raw list has entries, callers get the wrapper's m_value rather than
				// _building_type_limit.
				return _building_type_limitEvalue.m_value; 
			}
		}

		/// <summary>
		/// Plain get-only list under tag 5, unlike building_type_limit: it always returns the same
		/// list, whatever it holds.
		/// </summary>
		private readonly System.Collections.Generic.List<BuildLimit> _building_limit = new System.Collections.Generic.List<BuildLimit>();
		[ProtoMember(5, Name=@"building_limit", DataFormat = DataFormat.Default)]
		public List<BuildLimit> building_limit
		{
			get { return _building_limit; }
		}

		public ResHomeBaseUpgrade() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Resource all items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResHomeBaseUpgradeList")]
	public class ResHomeBaseUpgradeList : IExtensible
	{
		private IExtension extensionObject;	
		public ResHomeBaseUpgradeList() {}
		
		private readonly System.Collections.Generic.List<ResHomeBaseUpgrade> _list = new System.Collections.Generic.List<ResHomeBaseUpgrade>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResHomeBaseUpgrade> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A piece of text information
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResText")]
	public class ResText : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		private string _text;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "text", DataFormat = DataFormat.Default)]
		public string text { get { return _text; } set { _text = value; } }

		public ResText() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Resource all items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResTextList")]
	public class ResTextList : IExtensible
	{
		private IExtension extensionObject;	
		public ResTextList() {}
		
		private readonly System.Collections.Generic.List<ResText> _list = new System.Collections.Generic.List<ResText>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResText> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A resource output
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResResOutput")]
	public class ResResOutput : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		/// <summary>
		/// Here capacity is one required int, while ResMaterialStore.capacity is a list of ResCost
		/// messages; the same name has different wire shapes in different messages.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "capacity", DataFormat = DataFormat.TwosComplement)]
		public int capacity { get { return _capacity.m_value; } set { _capacity.m_value = value; } }
		private EvalueInit _capacity = new EvalueInit();

		[ProtoBuf.ProtoMember(3, IsRequired = true, Name = "speed", DataFormat = DataFormat.TwosComplement)]
		public int speed { get { return _speed.m_value; } set { _speed.m_value = value; } }
		private EvalueInit _speed = new EvalueInit();

		[ProtoBuf.ProtoMember(4, IsRequired = true, Name = "itemid", DataFormat = DataFormat.TwosComplement)]
		public int itemid { get { return _itemid.m_value; } set { _itemid.m_value = value; } }
		private EvalueInit _itemid = new EvalueInit();

		public ResResOutput() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Resource all items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResResOutputList")]
	public class ResResOutputList : IExtensible
	{
		private IExtension extensionObject;	
		public ResResOutputList() {}
		
		private readonly System.Collections.Generic.List<ResResOutput> _list = new System.Collections.Generic.List<ResResOutput>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResResOutput> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A building upgrade information
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResBuildingUpgrade")]
	public class ResBuildingUpgrade : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		/// <summary>
		/// Required, so an upgrade_time of 0 is still written as field 2.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "upgrade_time", DataFormat = DataFormat.TwosComplement)]
		public int upgrade_time { get { return _upgrade_time.m_value; } set { _upgrade_time.m_value = value; } }
		private EvalueInit _upgrade_time = new EvalueInit();

		/// <summary>
		/// Repeated ResCost messages under tag 3; each element is written as a nested message in
		/// list order.
		/// </summary>
		private readonly System.Collections.Generic.List<ResCost> _cost = new System.Collections.Generic.List<ResCost>();
		[ProtoMember(3, Name=@"cost", DataFormat = DataFormat.Default)]
		public List<ResCost> cost
		{
			get { return _cost; }
		}
	
		/// <summary>
		/// Tag 4 follows the cost list; protobuf-net writes fields in tag order, so the order of
		/// declarations in the class does not change the bytes.
		/// </summary>
		private string _prefab;
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name = "prefab", DataFormat = DataFormat.Default)]
		public string prefab { get { return _prefab; } set { _prefab = value; } }

		[ProtoBuf.ProtoMember(5, IsRequired = true, Name = "prosperity", DataFormat = DataFormat.TwosComplement)]
		public int prosperity { get { return _prosperity.m_value; } set { _prosperity.m_value = value; } }
		private EvalueInit _prosperity = new EvalueInit();

		public ResBuildingUpgrade() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Resource all items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResBuildingUpgradeList")]
	public class ResBuildingUpgradeList : IExtensible
	{
		private IExtension extensionObject;	
		public ResBuildingUpgradeList() {}
		
		private readonly System.Collections.Generic.List<ResBuildingUpgrade> _list = new System.Collections.Generic.List<ResBuildingUpgrade>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResBuildingUpgrade> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A material storehouse capacity information
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResMaterialStore")]
	public class ResMaterialStore : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		/// <summary>
		/// A list of ResCost under tag 2, not a single int as in ResResOutput and
		/// ResEquipStoreUpgrade.
		/// </summary>
		private readonly System.Collections.Generic.List<ResCost> _capacity = new System.Collections.Generic.List<ResCost>();
		[ProtoMember(2, Name=@"capacity", DataFormat = DataFormat.Default)]
		public List<ResCost> capacity
		{
			get { return _capacity; }
		}

		public ResMaterialStore() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// All items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResMaterialStoreList")]
	public class ResMaterialStoreList : IExtensible
	{
		private IExtension extensionObject;	
		public ResMaterialStoreList() {}
		
		private readonly System.Collections.Generic.List<ResMaterialStore> _list = new System.Collections.Generic.List<ResMaterialStore>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResMaterialStore> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A piece of equipment store upgrade information
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResEquipStoreUpgrade")]
	public class ResEquipStoreUpgrade : IExtensible
	{
		private IExtension extensionObject;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ID", DataFormat = DataFormat.TwosComplement)]
		public int ID { get { return _ID.m_value; } set { _ID.m_value = value; } }
		private EvalueInit _ID = new EvalueInit();

		/// <summary>
		/// Required single int; the row carries no other value besides ID.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "capacity", DataFormat = DataFormat.TwosComplement)]
		public int capacity { get { return _capacity.m_value; } set { _capacity.m_value = value; } }
		private EvalueInit _capacity = new EvalueInit();

		public ResEquipStoreUpgrade() {}
				
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Resource all items
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResEquipStoreUpgradeList")]
	public class ResEquipStoreUpgradeList : IExtensible
	{
		private IExtension extensionObject;	
		public ResEquipStoreUpgradeList() {}
		
		private readonly System.Collections.Generic.List<ResEquipStoreUpgrade> _list = new System.Collections.Generic.List<ResEquipStoreUpgrade>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ResEquipStoreUpgrade> list
		{
			get { return _list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A piece of hero attribute
	/// </summary>
	[Serializable, ProtoContract(Name=@"ResHeroAttr")]
	public class ResHeroAttr : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// All nine stats, tags 1 to 9, are required TwosComplement ints, so every one is written
		/// even when 0, and a negative stat costs ten bytes on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = "Health", DataFormat = DataFormat.TwosComplement)]
		public int Health { get { return _Health.m_value; } set { _Health.m_value = value; } }
		private EvalueInit _Health = new EvalueInit();

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = "Attack", DataFormat = DataFormat.TwosComplement)]
		public int Attack { get { return _Attack.m_value; } set { _Attack.m_value = value; } }
		private EvalueInit _Attack = new EvalueInit();

		[ProtoBuf.ProtoMember(3, IsRequired = true, Name = "SkillAttack", DataFormat = DataFormat.TwosComplement)]
		public int SkillAttack { get { return _SkillAttack.m_value; } set { _SkillAttack.m_value = value; } }
		private EvalueInit _SkillAttack = new EvalueInit();

		[ProtoBuf.ProtoMember(4, IsRequired = true, Name = "PhysicsDefense", DataFormat = DataFormat.TwosComplement)]
		public int PhysicsDefense { get { return _PhysicsDefense.m_value; } set { _PhysicsDefense.m_value = value; } }
		private EvalueInit _PhysicsDefense = new EvalueInit();

		[ProtoBuf.ProtoMember(5, IsRequired = true, Name = "SkillDefense", DataFormat = DataFormat.TwosComplement)]
		public int SkillDefense { get { return _SkillDefense.m_value; } set { _SkillDefense.m_value = value; } }
		private EvalueInit _SkillDefense = new EvalueInit();

		[ProtoBuf.ProtoMember(6, IsRequired = true, Name = "Critical", DataFormat = DataFormat.TwosComplement)]
		public int Critical { get { return _Critical.m_value; } set { _Critical.m_value = value; } }
		private EvalueInit _Critical = new EvalueInit();

		[ProtoBuf.ProtoMember(7, IsRequired = true, Name = "Dodge", DataFormat = DataFormat.TwosComplement)]
		public int Dodge { get { return _Dodge.m_value; } set { _Dodge.m_value = value; } }
		private EvalueInit _Dodge = new EvalueInit();

		[ProtoBuf.ProtoMember(8, IsRequired = true, Name = "Speed", DataFormat = DataFormat.TwosComplement)]
		public int Speed { get { return _Speed.m_value; } set { _Speed.m_value = value; } }
		private EvalueInit _Speed = new EvalueInit();

		[ProtoBuf.ProtoMember(9, IsRequired = true, Name = "Load", DataFormat = DataFormat.TwosComplement)]
		public int Load { get { return _Load.m_value; } set { _Load.m_value = value; } }
		private EvalueInit _Load = new EvalueInit();

		public ResHeroAttr() {}
				
		/// <summary>
		/// Same lazy extension lookup as every class here: nothing is allocated unless
		/// createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
