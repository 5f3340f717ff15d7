using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Table of ResHeroHome rows, in file order; protobuf-net fills the get-only list in place.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroHomeList")]
	public class ResHeroHomeList : IExtensible
	{
		private readonly List<ResHeroHome> _list = new List<ResHeroHome>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<ResHeroHome> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
