/*
 * Holds one equipment suit row as a protobuf-net message: an ID and a Properties number kept in
 * EvalueInit holders, plus Describe, Quality and QualityDes strings. ResEquipSuitList collects
 * these rows into a single message.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResEquipSuit")]
    public class ResEquipSuit : IExtensible
    {
        /// <summary>
        /// The int is kept in the holder's m_value. The holder is created with the object, so the
        /// property works before any data is read.
        /// </summary>
        private EvalueInit _ID = new EvalueInit();

        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }

        private string _Describe;

        [ProtoMember(2, IsRequired = true, Name = @"Describe", DataFormat = DataFormat.Default)]
        public string Describe
        {
            get { return _Describe; }
            set { _Describe = value; }
        }

        private EvalueInit _Properties = new EvalueInit();

        [ProtoMember(3, IsRequired = true, Name = @"Properties", DataFormat = DataFormat.TwosComplement)]
        public int Properties
        {
            get { return _Properties.m_value; }
            set { _Properties.m_value = value; }
        }

        /// <summary>
        /// Quality is stored as text under tag 4, unlike the int fields, so it has no numeric
        /// default and stays null until set.
        /// </summary>
        private string _Quality;

        [ProtoMember(4, IsRequired = true, Name = @"Quality", DataFormat = DataFormat.Default)]
        public string Quality
        {
            get { return _Quality; }
            set { _Quality = value; }
        }

        private string _QualityDes;

        [ProtoMember(5, IsRequired = true, Name = @"QualityDes", DataFormat = DataFormat.Default)]
        public string QualityDes
        {
            get { return _QualityDes; }
            set { _QualityDes = value; }
        }


        #region IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
