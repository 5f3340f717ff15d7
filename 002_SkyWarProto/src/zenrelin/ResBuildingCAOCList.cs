using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// Table of ResBuildingCAOC rows, in file order; protobuf-net fills the get-only list in place.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResBuildingCAOCList")]
	public class ResBuildingCAOCList : IExtensible
	{
		private readonly List<ResBuildingCAOC> _list = new List<ResBuildingCAOC>();
		[ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
		public List<ResBuildingCAOC> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
