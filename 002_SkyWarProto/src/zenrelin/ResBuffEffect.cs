/*
 * Describes one effect entry as a protobuf-net message: a type, a list of values and a rate,
 * nested inside ResTarget.effect. The value list follows the same scheme as
 * ResBuff.condition_param: the raw list while empty, and an EvalueListInt list once filled.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
[Serializable, ProtoContract(Name = @"ResBuffEffect")]
public class ResBuffEffect : IExtensible
{
		private EvalueInit _type = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type.m_value; }
			set { _type.m_value = value; }
		}

		private readonly List<int> _value = new List<int>();
		private EvalueListInt _valueEvalue = new EvalueListInt();

		[ProtoMember(2, Name = @"value", DataFormat = DataFormat.TwosComplement)]
		public List<int> value
		{
			get
			{
                // An empty list means nothing has been decoded or added yet, so the serializer
                // gets the raw list to append to.
                if (_value.Count == 0)
                {
                    return _value;
                }

                // The EvalueListInt is built once from the filled list and reused while its own
                // list is non-empty.
                if (_valueEvalue.m_value.Count == 0)
                {
                    _valueEvalue = new EvalueListInt(_value);
                }

                return _valueEvalue.m_value;
            }
		}

		private EvalueInit _rate = new EvalueInit();

		[ProtoMember(3, IsRequired = true, Name = @"rate", DataFormat = DataFormat.TwosComplement)]
		public int rate
		{
			get { return _rate.m_value; }
			set { _rate.m_value = value; }
		}

		#region IExtensible
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
