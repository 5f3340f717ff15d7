namespace ProtoBuf
{
    /// <summary>
    /// Controls how keyed types are encoded when written as a stream to a file (or similar),
    /// to improve compatibility with other protocol-buffer libraries.
    /// </summary>
    [System.ComponentModel.ImmutableObject(true)]
    public enum PrefixStyle
    {
        /// <summary>
        /// Default; no length prefix is written, and the length cannot be read;
        /// reading continues until the stream ends.
        /// </summary>
        None,
        /// <summary>
        /// Length prefix written using base-128 'varint' (least significant
        /// byte first, 7 bits per byte, the high bit means 'more bytes'), preceding the
        /// object.  While this works fine for small objects, note that using
        /// 2GB+ objects it is possible to get an incorrect (signed) result,
        /// which will lead to deserialization errors.
        /// </summary>
        Base128,
        /// <summary>
        /// Length prefix written as 32-bit, little-endian (fixed size 4-bytes).
        /// In cases where both data sizes and processing times are huge
        /// (for example, serialising 2GB+ objects) this may be a faster alternative
        /// to Base128, at the cost of some additional network bandwidth for smaller
        /// messages.
        /// </summary>
        Fixed32,
        /// <summary>
        /// Length prefix written as 32-bit, big-endian (fixed size 4-bytes).  Precisely
        /// the same as Fixed32, but with the bits reversed.
        /// </summary>
        Fixed32BigEndian
    }
}
