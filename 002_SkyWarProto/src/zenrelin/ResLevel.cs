/*
 * Holds one level row as a protobuf-net message: an ID and an Experience value, each kept in an
 * EvalueInit holder and exposed as an int.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResLevel")]
    public class ResLevel : IExtensible
    {
        private EvalueInit _ID = new EvalueInit();

        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }

        /// <summary>
        /// Experience is limited to the Int32 range; TwosComplement keeps a negative value readable
        /// but ten bytes long on the wire.
        /// </summary>
        private EvalueInit _Experience = new EvalueInit();

        [ProtoMember(2, IsRequired = true, Name = @"Experience", DataFormat = DataFormat.TwosComplement)]
        public int Experience
        {
            get { return _Experience.m_value; }
            set { _Experience.m_value = value; }
        }


        #region IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
