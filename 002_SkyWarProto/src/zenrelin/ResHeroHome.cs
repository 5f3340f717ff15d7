/*
 * Config row for a hero home: an integer ID, a name and an icon, serialised by protobuf-net as
 * required fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// A hero home (family), keyed by ResHero.Home.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroHome")]
	public class ResHeroHome : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		/// <summary>
		/// Name and Icon start null and get no default here.
		/// </summary>
		private string _Name;
		[ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		private string _Icon;
		[ProtoMember(3, IsRequired = true, Name = @"Icon", DataFormat = DataFormat.Default)]
		public string Icon
		{
			get { return _Icon; }
			set { _Icon = value; }
		}
		/// <summary>
		/// Keeps any protobuf fields beyond these three that a reader meets.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
