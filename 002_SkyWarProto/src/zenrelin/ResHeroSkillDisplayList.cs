using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Table of ResHeroSkillDisplay rows, in file order; protobuf-net fills the get-only list in place.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroSkillDisplayList")]
	public class ResHeroSkillDisplayList : IExtensible
	{
		private readonly List<ResHeroSkillDisplay> _list = new List<ResHeroSkillDisplay>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<ResHeroSkillDisplay> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
