/*
 * Wraps a repeated list of ResLevel under tag 1. protobuf-net appends each decoded row to the
 * readonly, get-only list, so the level table loads as one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResLevelList")]
    public class ResLevelList : IExtensible
    {
        //数据列表
        private readonly List<ResLevel> _list = new List<ResLevel>();

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResLevel> list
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
