using System;
namespace ProtoBuf
{
	/// <summary>
	/// Optional attribute - specifies a method on the root-contract in an hierarchy to be invoked before serialization
	/// 指定在序列化之前被调用的层次结构中的一个根的约定
	/// </summary>
	[global::System.AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false), System.ComponentModel.ImmutableObject(true)]
	public sealed class ProtoBeforeSerializationAttribute : Attribute
	{ }
	/// <summary>
	/// Optional attribute - specifies a method on the root-contract in an hierarchy to be invoked after serialization
	/// 指定方法对在序列化之后将被调用的层次结构中的根约定
	/// </summary>
	[global::System.AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false), System.ComponentModel.ImmutableObject(true)]
	public sealed class ProtoAfterSerializationAttribute : Attribute
	{ }
    
	/// <summary>
	/// Optional attribute - specifies a method on the root-contract in an hierarchy to be invoked before deserialization
	/// 指示在反序列化早些时候被调用的层次结构中根上的约定
	/// </summary>
	[global::System.AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false), System.ComponentModel.ImmutableObject(true)]
	public sealed class ProtoBeforeDeserializationAttribute : Attribute
	{ }
	/// <summary>
	/// Optional attribute - specifies a method on the root-contract in an hierarchy to be invoked after deserialization
	/// 指示在反序列化过程中被调用后的层次结构中根上的约定
	/// </summary>
	[global::System.AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false), System.ComponentModel.ImmutableObject(true)]
	public sealed class ProtoAfterDeserializationAttribute : Attribute
	{ }
}
