/*
 * Holds one buff record as a protobuf-net message with twenty tagged fields behind public
 * properties. Most integers sit inside EvalueInit holders, and the condition_param list is handed
 * out through an EvalueListInt once it holds data. Each ResBuff carries a list of ResTarget
 * messages, which in turn carry ResBuffEffect messages, so one buff decodes as a small tree.
 * ResBuffList gathers many of them into one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResBuff")]
    public class ResBuff : IExtensible
    {
        /// <summary>
        /// Each int property keeps its value in the m_value of an EvalueInit created with the
        /// object. The getter and setter therefore never meet a null holder, and the serializer
        /// reaches the number only through the property.
        /// </summary>
        private EvalueInit _ID = new EvalueInit();

        /// <summary>
        /// The number 1 is the field's wire key. Renaming the property keeps old data readable, but
        /// changing the number does not. IsRequired makes the value be written even when it is 0.
        /// TwosComplement writes it as a plain varint, so a negative value takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }

        /// <summary>
        /// String fields have no initializer, so they stay null until they are set or filled from
        /// the data.
        /// </summary>
        private string _describe;

        [ProtoMember(2, IsRequired = true, Name = @"describe", DataFormat = DataFormat.Default)]
        public string describe
        {
            get { return _describe; }
            set { _describe = value; }
        }

        private string _buff_icon;

        [ProtoMember(3, IsRequired = true, Name = @"buff_icon", DataFormat = DataFormat.Default)]
        public string buff_icon
        {
            get { return _buff_icon; }
            set { _buff_icon = value; }
        }

        private string _skill_icon;

        [ProtoMember(4, IsRequired = true, Name = @"skill_icon", DataFormat = DataFormat.Default)]
        public string skill_icon
        {
            get { return _skill_icon; }
            set { _skill_icon = value; }
        }

        private EvalueInit _skill_display = new EvalueInit();

        [ProtoMember(5, IsRequired = true, Name = @"skill_display", DataFormat = DataFormat.TwosComplement)]
        public int skill_display
        {
            get { return _skill_display.m_value; }
            set { _skill_display.m_value = value; }
        }

        private EvalueInit _is_passive = new EvalueInit();

        [ProtoMember(6, IsRequired = true, Name = @"is_passive", DataFormat = DataFormat.TwosComplement)]
        public int is_passive
        {
            get { return _is_passive.m_value; }
            set { _is_passive.m_value = value; }
        }

        private EvalueInit _condition_type = new EvalueInit();

        [ProtoMember(7, IsRequired = true, Name = @"condition_type", DataFormat = DataFormat.TwosComplement)]
        public int condition_type
        {
            get { return _condition_type.m_value; }
            set { _condition_type.m_value = value; }
        }

        /// <summary>
        /// _condition_param is the list the serializer appends to. _condition_paramEvalue is built
        /// from it and becomes the list callers see once it holds values.
        /// </summary>
        private readonly List<int> _condition_param = new List<int>();
        private EvalueListInt _condition_paramEvalue = new EvalueListInt();

        [ProtoMember(8, Name = @"condition_param", DataFormat = DataFormat.TwosComplement)]
        public List<int> condition_param
        {
            get
            {
                // While no items exist, the raw list itself is returned, so anything added at this
                // stage, by the serializer or a caller, lands in _condition_param.
                if (_condition_param.Count == 0)
                {
                    return _condition_param;
                }

                // On the first read after items arrive, for example [3, 5], a new EvalueListInt is
                // built from that list. Later reads find a non-empty m_value and reuse it. If that
                // list is emptied again, the next read rebuilds it from _condition_param.
                if (_condition_paramEvalue.m_value.Count == 0)
                {
                    _condition_paramEvalue = new EvalueListInt(_condition_param);
                }

                // From here on, callers and serialization both see the EvalueListInt list, so
                // changes made to it do not reach _condition_param.
                return _condition_paramEvalue.m_value;
            }
        }

        private EvalueInit _rate = new EvalueInit();

        [ProtoMember(9, IsRequired = true, Name = @"rate", DataFormat = DataFormat.TwosComplement)]
        public int rate
        {
            get { return _rate.m_value; }
            set { _rate.m_value = value; }
        }

        private EvalueInit _cd = new EvalueInit();

        [ProtoMember(10, IsRequired = true, Name = @"cd", DataFormat = DataFormat.TwosComplement)]
        public int cd
        {
            get { return _cd.m_value; }
            set { _cd.m_value = value; }
        }

        private EvalueInit _round = new EvalueInit();

        [ProtoMember(11, IsRequired = true, Name = @"round", DataFormat = DataFormat.TwosComplement)]
        public int round
        {
            get { return _round.m_value; }
            set { _round.m_value = value; }
        }

        private EvalueInit _maxnum = new EvalueInit();

        [ProtoMember(12, IsRequired = true, Name = @"maxnum", DataFormat = DataFormat.TwosComplement)]
        public int maxnum
        {
            get { return _maxnum.m_value; }
            set { _maxnum.m_value = value; }
        }

        /// <summary>
        /// This is a get-only collection. protobuf-net appends decoded ResTarget items to this
        /// existing list instead of replacing it, so reading into an already filled object adds to
        /// what is there.
        /// </summary>
        private readonly List<ResTarget> _target = new List<ResTarget>();

        [ProtoMember(13, Name = @"target", DataFormat = DataFormat.Default)]
        public List<ResTarget> target
        {
            get { return _target; }
        }

        private string _fx;

        [ProtoMember(14, IsRequired = true, Name = @"fx", DataFormat = DataFormat.Default)]
        public string fx
        {
            get { return _fx; }
            set { _fx = value; }
        }

        private EvalueInit _buff_type = new EvalueInit();

        [ProtoMember(15, IsRequired = true, Name = @"buff_type", DataFormat = DataFormat.TwosComplement)]
        public int buff_type
        {
            get { return _buff_type.m_value; }
            set { _buff_type.m_value = value; }
        }

        private EvalueInit _log_id = new EvalueInit();

        [ProtoMember(16, IsRequired = true, Name = @"log_id", DataFormat = DataFormat.TwosComplement)]
        public int log_id
        {
            get { return _log_id.m_value; }
            set { _log_id.m_value = value; }
        }

        private string _skill_name;

        [ProtoMember(17, IsRequired = true, Name = @"skill_name", DataFormat = DataFormat.Default)]
        public string skill_name
        {
            get { return _skill_name; }
            set { _skill_name = value; }
        }

        private string _effect_name;

        [ProtoMember(18, IsRequired = true, Name = @"effect_name", DataFormat = DataFormat.Default)]
        public string effect_name
        {
            get { return _effect_name; }
            set { _effect_name = value; }
        }

        private string _effect_value_desc;

        [ProtoMember(19, IsRequired = true, Name = @"effect_value_desc", DataFormat = DataFormat.Default)]
        public string effect_value_desc
        {
            get { return _effect_value_desc; }
            set { _effect_value_desc = value; }
        }

        private EvalueInit _logflag = new EvalueInit();

        [ProtoMember(20, IsRequired = true, Name = @"logflag", DataFormat = DataFormat.TwosComplement)]
        public int logflag
        {
            get { return _logflag.m_value; }
            set { _logflag.m_value = value; }
        }


        #region IExtensible
        /// <summary>
        /// Holds fields whose tags this class does not declare, so protobuf-net can write them back
        /// unchanged. The explicit interface method creates the store only when createIfMissing is
        /// true.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
