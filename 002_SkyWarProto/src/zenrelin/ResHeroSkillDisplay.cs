/*
 * Protobuf-net contract for one skill display row. It holds a required ID, skill name and sound in
 * fields 1 to 3, then four ResSkillStep messages (Src, Move, Dst and Hit) in fields 4 to 7.
 * Unknown fields are kept through the extension object.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// How a skill is shown in a battle replay, keyed by ResBuff.skill_display. An empty Move.Anim
	/// means a remote skill (the Move step carries the bullet), otherwise the hero walks to its target.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResHeroSkillDisplay")]
	public class ResHeroSkillDisplay : IExtensible
	{
		/// <summary>
		/// ID is stored in an EvalueInit's m_value rather than a plain int. The field initializer
		/// gives each instance its own holder, so no two rows share one.
		/// </summary>
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		private string _SkillName;
		[ProtoMember(2, IsRequired = true, Name = @"SkillName", DataFormat = DataFormat.Default)]
		public string SkillName
		{
			get { return _SkillName; }
			set { _SkillName = value; }
		}
		private string _SkillSound;
		[ProtoMember(3, IsRequired = true, Name = @"SkillSound", DataFormat = DataFormat.Default)]
		public string SkillSound
		{
			get { return _SkillSound; }
			set { _SkillSound = value; }
		}
		/// <summary>
		/// The four steps carry no IsRequired, so a row that omits one leaves that property null,
		/// and code reading it has to allow for that.
		/// </summary>
		private ResSkillStep _Src;
		[ProtoMember(4, Name = @"Src", DataFormat = DataFormat.Default)]
		public ResSkillStep Src
		{
			get { return _Src; }
			set { _Src = value; }
		}
		private ResSkillStep _Move;
		[ProtoMember(5, Name = @"Move", DataFormat = DataFormat.Default)]
		public ResSkillStep Move
		{
			get { return _Move; }
			set { _Move = value; }
		}
		private ResSkillStep _Dst;
		[ProtoMember(6, Name = @"Dst", DataFormat = DataFormat.Default)]
		public ResSkillStep Dst
		{
			get { return _Dst; }
			set { _Dst = value; }
		}
		private ResSkillStep _Hit;
		[ProtoMember(7, Name = @"Hit", DataFormat = DataFormat.Default)]
		public ResSkillStep Hit
		{
			get { return _Hit; }
			set { _Hit = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
