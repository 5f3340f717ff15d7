/*
 * Defines protobuf-net message types for a level layout. ReqMap names a scene and holds a list of
 * ReqMapItem entries. Each entry gives a point's type, id, level and area radius, plus its
 * position, scale and rotation as ReqVector3 x/y/z triples. The numbers in the ProtoMember
 * attributes fix the wire layout, so writers and readers must keep them the same. Every class
 * keeps an extension object, so fields it does not declare survive a read and write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace tools.LevelData
{
    [Serializable, ProtoContract(Name = @"ReqVector3")]
    public class ReqVector3 : IExtensible
    {
        private float _x;
        /// <summary>
        /// FixedSize writes the float as four raw bytes (fixed32); IsRequired writes it even when
        /// it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = DataFormat.FixedSize)]
        public float x
        {
            get { return _x; }
            set { _x = value;}
        }
        private float _y;
        [ProtoMember(2, IsRequired = true, Name = @"y", DataFormat = DataFormat.FixedSize)]
        public float y
        {
            get { return _y; }
            set { _y = value;}
        }
        private float _z;
        [ProtoMember(3, IsRequired = true, Name = @"z", DataFormat = DataFormat.FixedSize)]
        public float z
        {
            get { return _z; }
            set { _z = value;}
        }
        /// <summary>
        /// Holds fields read from the wire that this contract does not declare, through
        /// protobuf-net's Extensible helper.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Creates the store only on first use with createIfMissing true; otherwise it returns the
        /// current one, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    [Serializable, ProtoContract(Name = @"ReqMapItem")]
    public class ReqMapItem : IExtensible
    {
        private int _m_pointType;
        /// <summary>
        /// TwosComplement uses plain varint encoding, so small positive ids take one byte, but a
        /// negative value such as -1 takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"m_pointType", DataFormat = DataFormat.TwosComplement)]
        public int m_pointType
        {
            get { return _m_pointType; }
            set { _m_pointType = value;}
        }
        private int _m_id;
        [ProtoMember(2, IsRequired = true, Name = @"m_id", DataFormat = DataFormat.TwosComplement)]
        public int m_id
        {
            get { return _m_id; }
            set { _m_id = value;}
        }
        private int _m_level;
        [ProtoMember(3, IsRequired = true, Name = @"m_level", DataFormat = DataFormat.TwosComplement)]
        public int m_level
        {
            get { return _m_level; }
            set { _m_level = value;}
        }
        private float _m_areaRedius;
        [ProtoMember(4, IsRequired = true, Name = @"m_areaRedius", DataFormat = DataFormat.FixedSize)]
        public float m_areaRedius
        {
            get { return _m_areaRedius; }
            set { _m_areaRedius = value;}
        }
        private ReqVector3 _m_position;
        /// <summary>
        /// Default format writes the nested ReqVector3 as a length-delimited sub-message under
        /// field 5.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"m_position", DataFormat = DataFormat.Default)]
        public ReqVector3 m_position
        {
            get { return _m_position; }
            set { _m_position = value;}
        }
        private ReqVector3 _m_scale;
        [ProtoMember(6, IsRequired = true, Name = @"m_scale", DataFormat = DataFormat.Default)]
        public ReqVector3 m_scale
        {
            get { return _m_scale; }
            set { _m_scale = value;}
        }
        private ReqVector3 _m_rotation;
        [ProtoMember(7, IsRequired = true, Name = @"m_rotation", DataFormat = DataFormat.Default)]
        public ReqVector3 m_rotation
        {
            get { return _m_rotation; }
            set { _m_rotation = value;}
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    [Serializable, ProtoContract(Name = @"ReqMap")]
    public class ReqMap : IExtensible
    {
        private string _m_sceneName;
        [ProtoMember(1, IsRequired = true, Name = @"m_sceneName", DataFormat = DataFormat.Default)]
        public string m_sceneName
        {
            get { return _m_sceneName; }
            set { _m_sceneName = value;}
        }
        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net adds deserialized items to this
        /// same instance and callers fill it with Add. It is a repeated field and not required, so
        /// an empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<tools.LevelData.ReqMapItem> _m_mapItemList = new System.Collections.Generic.List<tools.LevelData.ReqMapItem>();
        [ProtoMember(2, Name = @"m_mapItemList", DataFormat = DataFormat.Default)]
        public List<tools.LevelData.ReqMapItem> m_mapItemList
        {
            get { return _m_mapItemList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
