/*
 * Holds one task reward row as a protobuf-net message: an ID and a Num, each stored in an
 * EvalueInit holder and exposed as an int through m_value.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResTaskReward")]
    public class ResTaskReward : IExtensible
    {
        private EvalueInit _ID = new EvalueInit();

        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }

        /// <summary>
        /// Num is written even when 0 because of IsRequired, so a zero amount is kept explicitly in
        /// the data.
        /// </summary>
        private EvalueInit _Num = new EvalueInit();

        [ProtoMember(2, IsRequired = true, Name = @"Num", DataFormat = DataFormat.TwosComplement)]
        public int Num
        {
            get { return _Num.m_value; }
            set { _Num.m_value = value; }
        }


        #region IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
