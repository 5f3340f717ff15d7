/*
 * Whole-type serializer that can also report and run callbacks by TypeModel.CallbackType, and
 * create instances from a ProtoReader.
 */
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(TypeModel.CallbackType callbackType);
        /// <summary>
        /// CanCreateInstance reports whether CreateInstance is supported.
        /// </summary>
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
    }
}
