/*
 * Wraps a repeated list of ResMail under tag 1 as one protobuf-net message. Decoding appends to
 * the readonly, get-only list instead of assigning a new one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResMailList")]
    public class ResMailList : IExtensible
    {
        //数据列表
        private readonly List<ResMail> _list = new List<ResMail>();

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResMail> list
        {
            get { return _list; }
        }


        #region IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
