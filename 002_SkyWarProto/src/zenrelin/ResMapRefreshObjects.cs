/*
 * Defines a protobuf-net contract of eight required int members, field numbers 1 through 8, each
 * stored in the m_value of a separate EvalueInit object built with the instance. Reading a message
 * sets the properties one by one through these setters, and any unknown field is kept in
 * extensionObject.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResMapRefreshObjects")]
	public  class ResMapRefreshObjects : global::ProtoBuf.IExtensible
	{
#region Fields
		private EvalueInit _ID = new EvalueInit();
		private EvalueInit _Type = new EvalueInit();
		private EvalueInit _Level = new EvalueInit();
		private EvalueInit _AllNumber = new EvalueInit();
		private EvalueInit _RefreshMin = new EvalueInit();
		private EvalueInit _RefreshMax = new EvalueInit();
		private EvalueInit _RefreshNumber = new EvalueInit();
		private EvalueInit _RefreshInterval = new EvalueInit();
		/// <summary>
		/// Filled lazily by Extensible.GetExtensionObject only when createIfMissing is true; when
		/// called with false and nothing is stored, it stays null.
		/// </summary>
		IExtension extensionObject;
#endregion
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Because of IsRequired, each of the eight members is written even when it holds zero, so
		/// a serialized message carries all eight tags.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type.m_value; }
			set { _Type.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level.m_value; }
			set { _Level.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="AllNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AllNumber
		{
			get { return _AllNumber.m_value; }
			set { _AllNumber.m_value = value; }
		}
       
		/// <summary>
		/// TwosComplement encodes the int as a plain varint: 5 takes one byte, 300 takes two, and
		/// any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="RefreshMin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RefreshMin
		{
			get { return _RefreshMin.m_value; }
			set { _RefreshMin.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="RefreshMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RefreshMax
		{
			get { return _RefreshMax.m_value; }
			set { _RefreshMax.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="RefreshNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RefreshNumber
		{
			get { return _RefreshNumber.m_value; }
			set { _RefreshNumber.m_value = value; }
		}
       
		/// <summary>
		/// The setter only stores the value; no range or unit is enforced here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="RefreshInterval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RefreshInterval
		{
			get { return _RefreshInterval.m_value; }
			set { _RefreshInterval.m_value = value; }
		}
	}
}

#pragma warning restore CS1591, CS0612
