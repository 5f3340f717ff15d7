/*
 * Wraps a repeated list of ResOpenFunction items under tag 1 as one protobuf-net message. The
 * readonly, get-only list is appended to during decoding, so the whole table arrives in one
 * object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResOpenFunctionList")]
    public class ResOpenFunctionList : IExtensible
    {
        //数据列表
        private readonly List<ResOpenFunction> _list = new List<ResOpenFunction>();

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResOpenFunction> list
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
