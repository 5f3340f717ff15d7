/*
 * Defines a protobuf-net contract whose five int members and two strings map to field numbers 1
 * through 7. Each int property reads and writes the m_value of its own EvalueInit object, which is
 * created along with the instance, rather than a plain int field. Unknown fields met while reading
 * are kept in extensionObject through the IExtensible hook.
 */
#pragma warning disable CS1591, CS0612
using ProtoBuf;
using System;

namespace zenrelin
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ResMapMine")]
	public  class ResMapMine : global::ProtoBuf.IExtensible
	{
#region Fields
		private EvalueInit _ID = new EvalueInit();
		private EvalueInit _Item = new EvalueInit();
		private EvalueInit _Level = new EvalueInit();
		private EvalueInit _Number = new EvalueInit();
		private EvalueInit _Speed = new EvalueInit();
		private string _Model;
		private string _Name;
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing true, then holds fields
		/// that match no member so they can be written back out.
		/// </summary>
		IExtension extensionObject;
#endregion
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it is zero; TwosComplement
		/// sends it as a plain varint, so a negative ID takes ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID.m_value; }
			set { _ID.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="Item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Item
		{
			get { return _Item.m_value; }
			set { _Item.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level.m_value; }
			set { _Level.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="Number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Number
		{
			get { return _Number.m_value; }
			set { _Number.m_value = value; }
		}
       
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="Speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Speed
		{
			get { return _Speed.m_value; }
			set { _Speed.m_value = value; }
		}
       
		/// <summary>
		/// Default format writes the string as length-prefixed UTF-8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="Model", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Model
		{
			get { return _Model; }
			set { _Model = value; }
		}
       
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
	}
}

#pragma warning restore CS1591, CS0612
