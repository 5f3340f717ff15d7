/*
 * Config row for one PVE level, read by protobuf-net: scalar settings as required varint fields,
 * and two repeated lists of ResPveIdNum for the monsters and the drops. Each int property reads
 * and writes the m_value of its own EvalueInit, which every instance creates up front.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// One PVE level. Time is the patrol length in seconds, Score the suggested troop power;
	/// the boss is Monster[bosspos], and Monster ids are ResHero ids, DropItem ids ResItem ids.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroPveLevel")]
	public class ResHeroPveLevel : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		private string _Name;
		[ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		private EvalueInit _Chapter = new EvalueInit();
		[ProtoMember(3, IsRequired = true, Name = @"Chapter", DataFormat = DataFormat.TwosComplement)]
		public int Chapter
		{
			get { return _Chapter.m_value; }
			set { _Chapter.m_value = value; }
		}
		private EvalueInit _Time = new EvalueInit();
		[ProtoMember(4, IsRequired = true, Name = @"Time", DataFormat = DataFormat.TwosComplement)]
		public int Time
		{
			get { return _Time.m_value; }
			set { _Time.m_value = value; }
		}
		private EvalueInit _Score = new EvalueInit();
		[ProtoMember(5, IsRequired = true, Name = @"Score", DataFormat = DataFormat.TwosComplement)]
		public int Score
		{
			get { return _Score.m_value; }
			set { _Score.m_value = value; }
		}
		private EvalueInit _MonsterLevel = new EvalueInit();
		[ProtoMember(6, IsRequired = true, Name = @"MonsterLevel", DataFormat = DataFormat.TwosComplement)]
		public int MonsterLevel
		{
			get { return _MonsterLevel.m_value; }
			set { _MonsterLevel.m_value = value; }
		}
		/// <summary>
		/// Readonly with only a getter, so protobuf-net fills this existing list and callers cannot
		/// replace it; it is not marked required, so a row may carry no monsters.
		/// </summary>
		private readonly List<ResPveIdNum> _Monster = new List<ResPveIdNum>();
		[ProtoMember(7, Name = @"Monster", DataFormat = DataFormat.Default)]
		public List<ResPveIdNum> Monster
		{
			get { return _Monster; }
		}
		private EvalueInit _bosspos = new EvalueInit();
		/// <summary>
		/// Index of the boss within Monster, so 2 picks the third entry; this type does not check
		/// it against Monster.Count.
		/// </summary>
		[ProtoMember(8, IsRequired = true, Name = @"bosspos", DataFormat = DataFormat.TwosComplement)]
		public int bosspos
		{
			get { return _bosspos.m_value; }
			set { _bosspos.m_value = value; }
		}
		private readonly List<ResPveIdNum> _DropItem = new List<ResPveIdNum>();
		/// <summary>
		/// Like Monster, an optional repeated field held in a readonly list, so an empty drop list
		/// is valid.
		/// </summary>
		[ProtoMember(9, Name = @"DropItem", DataFormat = DataFormat.Default)]
		public List<ResPveIdNum> DropItem
		{
			get { return _DropItem; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
