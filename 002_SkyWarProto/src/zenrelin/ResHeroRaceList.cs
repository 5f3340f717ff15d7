using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Table of ResHeroRace rows, in file order; protobuf-net fills the get-only list in place.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroRaceList")]
	public class ResHeroRaceList : IExtensible
	{
		private readonly List<ResHeroRace> _list = new List<ResHeroRace>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<ResHeroRace> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
