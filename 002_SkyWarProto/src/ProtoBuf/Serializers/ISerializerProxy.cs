/*
 * Exposes, through a read-only property, the IProtoSerializer that an object stands for.
 */
namespace ProtoBuf.Serializers
{
    
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
