using System;
using System.Collections.Generic;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// One step of a skill display: the animation, sound and effects played, after Delay ms.
	/// Type is read on the Hit step only (2: the damage is divided among the targets).
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResSkillStep")]
	public class ResSkillStep : IExtensible
	{
		private string _Anim;
		[ProtoMember(1, IsRequired = true, Name = @"Anim", DataFormat = DataFormat.Default)]
		public string Anim
		{
			get { return _Anim; }
			set { _Anim = value; }
		}
		private string _Sound;
		[ProtoMember(2, IsRequired = true, Name = @"Sound", DataFormat = DataFormat.Default)]
		public string Sound
		{
			get { return _Sound; }
			set { _Sound = value; }
		}
		private readonly List<string> _Fx = new List<string>();
		[ProtoMember(3, Name = @"Fx", DataFormat = DataFormat.Default)]
		public List<string> Fx
		{
			get { return _Fx; }
		}
		private EvalueInit _Delay = new EvalueInit();
		[ProtoMember(4, IsRequired = true, Name = @"Delay", DataFormat = DataFormat.TwosComplement)]
		public int Delay
		{
			get { return _Delay.m_value; }
			set { _Delay.m_value = value; }
		}
		private EvalueInit _Type = new EvalueInit();
		[ProtoMember(5, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type.m_value; }
			set { _Type.m_value = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
