using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Table of ResHeroPveLevel rows, in file order; protobuf-net fills the get-only list in place.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroPveLevelList")]
	public class ResHeroPveLevelList : IExtensible
	{
		private readonly List<ResHeroPveLevel> _list = new List<ResHeroPveLevel>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<ResHeroPveLevel> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
