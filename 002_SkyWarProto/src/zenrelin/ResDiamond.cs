/*
 * Holds one diamond product row as a protobuf-net message with fourteen tagged fields. These are
 * display strings for name, icons, price label and description, and integer amounts such as RMB,
 * diamond and reward counts. Every integer is stored in its own EvalueInit and exposed as an int
 * through m_value, while strings are plain fields. ResDiamondList collects these rows into one
 * message.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResDiamond")]
    public class ResDiamond : IExtensible
    {
        /// <summary>
        /// The holders are created inline with the object, so int properties can be read or set
        /// right after construction without a null holder.
        /// </summary>
        private EvalueInit _ID = new EvalueInit();

        /// <summary>
        /// Tags 1 to 14 are the contract with stored data. A new field needs an unused number, and
        /// reusing one would make old data decode into the wrong property.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }

        private string _name;

        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _icon;

        [ProtoMember(3, IsRequired = true, Name = @"icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private string _itemicon;

        [ProtoMember(4, IsRequired = true, Name = @"itemicon", DataFormat = DataFormat.Default)]
        public string itemicon
        {
            get { return _itemicon; }
            set { _itemicon = value; }
        }

        /// <summary>
        /// RMB and diamond are separate stored fields; neither is computed from the other here, so
        /// any link between them comes only from the data.
        /// </summary>
        private EvalueInit _RMB = new EvalueInit();

        /// <summary>
        /// With IsRequired, these ints are written even when 0, so a serialized row always carries
        /// all of them.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"RMB", DataFormat = DataFormat.TwosComplement)]
        public int RMB
        {
            get { return _RMB.m_value; }
            set { _RMB.m_value = value; }
        }

        private EvalueInit _diamond = new EvalueInit();

        [ProtoMember(6, IsRequired = true, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond.m_value; }
            set { _diamond.m_value = value; }
        }

        private EvalueInit _fRewardnum = new EvalueInit();

        [ProtoMember(7, IsRequired = true, Name = @"fRewardnum", DataFormat = DataFormat.TwosComplement)]
        public int fRewardnum
        {
            get { return _fRewardnum.m_value; }
            set { _fRewardnum.m_value = value; }
        }

        private EvalueInit _norRewardnum = new EvalueInit();

        [ProtoMember(8, IsRequired = true, Name = @"norRewardnum", DataFormat = DataFormat.TwosComplement)]
        public int norRewardnum
        {
            get { return _norRewardnum.m_value; }
            set { _norRewardnum.m_value = value; }
        }

        private EvalueInit _showRank = new EvalueInit();

        [ProtoMember(9, IsRequired = true, Name = @"showRank", DataFormat = DataFormat.TwosComplement)]
        public int showRank
        {
            get { return _showRank.m_value; }
            set { _showRank.m_value = value; }
        }

        private EvalueInit _perDayGive = new EvalueInit();

        [ProtoMember(10, IsRequired = true, Name = @"perDayGive", DataFormat = DataFormat.TwosComplement)]
        public int perDayGive
        {
            get { return _perDayGive.m_value; }
            set { _perDayGive.m_value = value; }
        }

        /// <summary>
        /// ProductID has no default, so an object that is never given one keeps null, and code that
        /// matches on it must allow for that.
        /// </summary>
        private string _ProductID;

        [ProtoMember(11, IsRequired = true, Name = @"ProductID", DataFormat = DataFormat.Default)]
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        private string _Describe;

        [ProtoMember(12, IsRequired = true, Name = @"Describe", DataFormat = DataFormat.Default)]
        public string Describe
        {
            get { return _Describe; }
            set { _Describe = value; }
        }

        private EvalueInit _times = new EvalueInit();

        [ProtoMember(13, IsRequired = true, Name = @"times", DataFormat = DataFormat.TwosComplement)]
        public int times
        {
            get { return _times.m_value; }
            set { _times.m_value = value; }
        }

        /// <summary>
        /// priceLabel is stored text, not derived from RMB, so the two can disagree if the data
        /// does.
        /// </summary>
        private string _priceLabel;

        [ProtoMember(14, IsRequired = true, Name = @"priceLabel", DataFormat = DataFormat.Default)]
        public string priceLabel
        {
            get { return _priceLabel; }
            set { _priceLabel = value; }
        }


        #region IExtensible
        /// <summary>
        /// Keeps unknown-tag fields so a read-then-write round trip does not drop them.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
