namespace ProtoBuf
{
    /// <summary>
    /// Specifies the method used to infer field tags for members of the type under consideration.
    /// Tags are deduced using the invariant alphabetic order of the members.
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// No members are considered by default; tags must be fully specified if
        /// serialization is to be used
        /// </summary>
        None = 0,
        /// <summary>
        /// All public properties and fields (with get/set accessors) are
        /// considered for serialization
        /// </summary>
        AllPublic = 1,
        /// <summary>
        /// All fields (with get/set accessors or otherwise) are considered for
        /// serialization, including private and internal fields.
        /// </summary>
        AllFields = 2
    }
}
