using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// An id and a count in a PVE level (a monster or a dropped item).
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResPveIdNum")]
	public class ResPveIdNum : IExtensible
	{
		private EvalueInit _Id = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id.m_value; }
			set { _Id.m_value = value; }
		}
		private EvalueInit _Num = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"Num", DataFormat = DataFormat.TwosComplement)]
		public int Num
		{
			get { return _Num.m_value; }
			set { _Num.m_value = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
