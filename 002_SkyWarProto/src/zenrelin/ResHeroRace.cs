/*
 * Protobuf-net contract for one hero race row. It holds a required ID, written as a
 * twos-complement varint in field 1, and a required Icon string in field 2. Any unknown fields are
 * kept through the IExtensible extension object.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// A hero race, keyed by ResHero.Race.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroRace")]
	public class ResHeroRace : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		private string _Icon;
		[ProtoMember(2, IsRequired = true, Name = @"Icon", DataFormat = DataFormat.Default)]
		public string Icon
		{
			get { return _Icon; }
			set { _Icon = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
