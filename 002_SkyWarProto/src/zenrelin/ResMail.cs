/*
 * Holds one mail template row as a protobuf-net message: an ID and a day count in EvalueInit
 * holders, and title, name and content as plain strings. ResMailList gathers these rows into one
 * message.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResMail")]
    public class ResMail : IExtensible
    {
        private EvalueInit _ID = new EvalueInit();

        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }

        /// <summary>
        /// title, name and content have no initializer, so each stays null until set or decoded.
        /// </summary>
        private string _title;

        [ProtoMember(2, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _name;

        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _content;

        [ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// day is a plain int under tag 5. It is written even when 0 because of IsRequired, so a
        /// zero value is stored explicitly rather than left out.
        /// </summary>
        private EvalueInit _day = new EvalueInit();

        [ProtoMember(5, IsRequired = true, Name = @"day", DataFormat = DataFormat.TwosComplement)]
        public int day
        {
            get { return _day.m_value; }
            set { _day.m_value = value; }
        }


        #region IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
