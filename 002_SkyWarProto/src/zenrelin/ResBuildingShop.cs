/*
 * Protobuf-net message for one building shop record with twenty required fields, tags 1–20. Every
 * int is held in the m_value of its own EvalueInit, created by a field initializer, while the
 * string and bool members use plain backing fields. The properties only forward to that storage.
 * ResBuildingShopList carries these records as a repeated field, and the extension object keeps
 * any fields in the data that this class does not declare.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// protobuf-net maps only members marked with ProtoMember, and the Name values give the field
	/// names used in the contract. The numbers are the wire tags that stored bytes depend on, so
	/// renumbering or reusing a tag breaks reading of existing data.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResBuildingShop")]
    public class ResBuildingShop : IExtensible
    {
        /// <summary>
        /// The EvalueInit is created at construction, so the getter and setter reach m_value
        /// without a null check. Both reading and writing go through this object rather than
        /// through a plain int, and the same pattern repeats for every int member below.
        /// </summary>
        private EvalueInit _ID = new EvalueInit();
        /// <summary>
        /// IsRequired makes protobuf-net write the field even when it holds 0. TwosComplement is
        /// plain varint encoding, so a negative value takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }
        /// <summary>
        /// String members have no initializer, so name stays null until it is assigned or read from
        /// the data.
        /// </summary>
        private string _name;
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private EvalueInit _price = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"price", DataFormat = DataFormat.TwosComplement)]
        public int price
        {
            get { return _price.m_value; }
            set { _price.m_value = value; }
        }
        private EvalueInit _length = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"length", DataFormat = DataFormat.TwosComplement)]
        public int length
        {
            get { return _length.m_value; }
            set { _length.m_value = value; }
        }
        private EvalueInit _width = new EvalueInit();
        [ProtoMember(5, IsRequired = true, Name = @"width", DataFormat = DataFormat.TwosComplement)]
        public int width
        {
            get { return _width.m_value; }
            set { _width.m_value = value; }
        }
        private EvalueInit _type = new EvalueInit();
        [ProtoMember(6, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type.m_value; }
            set { _type.m_value = value; }
        }
        /// <summary>
        /// isMovable is a plain bool; only the int members use EvalueInit storage.
        /// </summary>
        private bool _isMovable;
        [ProtoMember(7, IsRequired = true, Name = @"isMovable", DataFormat = DataFormat.Default)]
        public bool isMovable
        {
            get { return _isMovable; }
            set { _isMovable = value; }
        }
        private EvalueInit _initPosX = new EvalueInit();
        [ProtoMember(8, IsRequired = true, Name = @"initPosX", DataFormat = DataFormat.TwosComplement)]
        public int initPosX
        {
            get { return _initPosX.m_value; }
            set { _initPosX.m_value = value; }
        }
        private EvalueInit _initPosY = new EvalueInit();
        [ProtoMember(9, IsRequired = true, Name = @"initPosY", DataFormat = DataFormat.TwosComplement)]
        public int initPosY
        {
            get { return _initPosY.m_value; }
            set { _initPosY.m_value = value; }
        }
        /// <summary>
        /// initModel and desc, like name, are length-delimited strings that start as null.
        /// </summary>
        private string _initModel;
        [ProtoMember(10, IsRequired = true, Name = @"initModel", DataFormat = DataFormat.Default)]
        public string initModel
        {
            get { return _initModel; }
            set { _initModel = value; }
        }
        private string _desc;
        [ProtoMember(11, IsRequired = true, Name = @"desc", DataFormat = DataFormat.Default)]
        public string desc
        {
            get { return _desc; }
            set { _desc = value; }
        }
        /// <summary>
        /// init_flag is an ordinary int field at tag 12; this class gives it no special handling
        /// despite its name.
        /// </summary>
        private EvalueInit _init_flag = new EvalueInit();
        [ProtoMember(12, IsRequired = true, Name = @"init_flag", DataFormat = DataFormat.TwosComplement)]
        public int init_flag
        {
            get { return _init_flag.m_value; }
            set { _init_flag.m_value = value; }
        }
        private EvalueInit _sortId = new EvalueInit();
        [ProtoMember(13, IsRequired = true, Name = @"sortId", DataFormat = DataFormat.TwosComplement)]
        public int sortId
        {
            get { return _sortId.m_value; }
            set { _sortId.m_value = value; }
        }
        private EvalueInit _lockLevel = new EvalueInit();
        [ProtoMember(14, IsRequired = true, Name = @"lockLevel", DataFormat = DataFormat.TwosComplement)]
        public int lockLevel
        {
            get { return _lockLevel.m_value; }
            set { _lockLevel.m_value = value; }
        }
        private EvalueInit _propertyType = new EvalueInit();
        [ProtoMember(15, IsRequired = true, Name = @"propertyType", DataFormat = DataFormat.TwosComplement)]
        public int propertyType
        {
            get { return _propertyType.m_value; }
            set { _propertyType.m_value = value; }
        }
        private EvalueInit _propertyParams = new EvalueInit();
        [ProtoMember(16, IsRequired = true, Name = @"propertyParams", DataFormat = DataFormat.TwosComplement)]
        public int propertyParams
        {
            get { return _propertyParams.m_value; }
            set { _propertyParams.m_value = value; }
        }
        private EvalueInit _buildweight = new EvalueInit();
        [ProtoMember(17, IsRequired = true, Name = @"buildweight", DataFormat = DataFormat.TwosComplement)]
        public int buildweight
        {
            get { return _buildweight.m_value; }
            set { _buildweight.m_value = value; }
        }
        private EvalueInit _shopTab = new EvalueInit();
        [ProtoMember(18, IsRequired = true, Name = @"shopTab", DataFormat = DataFormat.TwosComplement)]
        public int shopTab
        {
            get { return _shopTab.m_value; }
            set { _shopTab.m_value = value; }
        }
        private EvalueInit _pricetype = new EvalueInit();
        [ProtoMember(19, IsRequired = true, Name = @"pricetype", DataFormat = DataFormat.TwosComplement)]
        public int pricetype
        {
            get { return _pricetype.m_value; }
            set { _pricetype.m_value = value; }
        }
        /// <summary>
        /// Tag 20 is the highest in use here, so a new member needs a tag number that is not yet
        /// taken.
        /// </summary>
        private EvalueInit _number = new EvalueInit();
        [ProtoMember(20, IsRequired = true, Name = @"number", DataFormat = DataFormat.TwosComplement)]
        public int number
        {
            get { return _number.m_value; }
            set { _number.m_value = value; }
        }
        /// <summary>
        /// Holds unknown fields met while reading, so they survive a read-then-write.
        /// Extensible.GetExtensionObject creates the holder only when createIfMissing is true, and
        /// the explicit interface implementation keeps it off the class's public surface.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
