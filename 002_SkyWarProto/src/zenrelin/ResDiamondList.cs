/*
 * Wraps a repeated list of ResDiamond under tag 1 as one protobuf-net message. The readonly
 * get-only list is appended to during decoding, so the whole diamond table arrives in one object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResDiamondList")]
    public class ResDiamondList : IExtensible
    {
        //数据列表
        private readonly List<ResDiamond> _list = new List<ResDiamond>();

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResDiamond> list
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
