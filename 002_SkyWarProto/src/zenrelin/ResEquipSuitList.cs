/*
 * Wraps a repeated list of ResEquipSuit under tag 1 as one protobuf-net message. Its readonly,
 * get-only list is filled by appending during decoding rather than by assignment.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
    [Serializable, ProtoContract(Name = @"ResEquipSuitList")]
    public class ResEquipSuitList : IExtensible
    {
        //数据列表
        private readonly List<ResEquipSuit> _list = new List<ResEquipSuit>();

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResEquipSuit> list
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
