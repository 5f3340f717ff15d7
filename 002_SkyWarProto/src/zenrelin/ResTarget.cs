/*
 * Describes one target entry of a buff as a protobuf-net message: a type and a num in EvalueInit
 * holders, plus a list of ResBuffEffect entries. It sits in ResBuff.target, forming the middle
 * level between a buff and its effects.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResTarget")]
    public class ResTarget : IExtensible
    {
        private EvalueInit _type = new EvalueInit();

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type.m_value; }
            set { _type.m_value = value; }
        }

        private EvalueInit _num = new EvalueInit();

        [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num.m_value; }
            set { _num.m_value = value; }
        }

        /// <summary>
        /// This readonly, get-only list is appended to during decoding. An empty list simply means
        /// this target carries no effects, not that the data is missing.
        /// </summary>
        private readonly List<ResBuffEffect> _effect = new List<ResBuffEffect>();

        [ProtoMember(3, Name = @"effect", DataFormat = DataFormat.Default)]
        public List<ResBuffEffect> effect
        {
            get { return _effect; }
        }


        #region IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
