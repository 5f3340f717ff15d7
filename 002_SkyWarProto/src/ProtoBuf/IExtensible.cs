namespace ProtoBuf
{
    /// <summary>
    /// Allows access to the additional data in a protocol-buffer
    /// serialization.
    /// </summary>
    public interface IExtensible
        {
            /// <summary>
            /// Provides access to the additional data in an extensible object.
            /// </summary>
            /// <param name="createIfMissing">Whether to create a new extension object if none exists.</param>
            IExtension GetExtensionObject(bool createIfMissing);
        }
}
