/*
 * Protobuf-net contract for one row that pairs a game system with the role level that opens it. ID
 * and Level are required twos-complement varints in fields 1 and 2, and Function is a required
 * string in field 3.
 */
using System;
using ProtoBuf;

namespace zenrelin
{
	/// <summary>
	/// The role level that opens a game system; ID is the GameSystemType value.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ResOpenFunction")]
	public class ResOpenFunction : IExtensible
	{
		private EvalueInit _ID = new EvalueInit();
		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
		/// <summary>
		/// Like ID, Level lives in its own EvalueInit and is read and written only through m_value.
		/// </summary>
		private EvalueInit _Level = new EvalueInit();
		[ProtoMember(2, IsRequired = true, Name = @"Level", DataFormat = DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level.m_value; }
			set { _Level.m_value = value; }
		}
		private string _Function;
		[ProtoMember(3, IsRequired = true, Name = @"Function", DataFormat = DataFormat.Default)]
		public string Function
		{
			get { return _Function; }
			set { _Function = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
