namespace ProtoBuf
{
    /// <summary>
    /// Indicates the encoding used to represent an integer, affecting both
    /// size and performance.  Additionally, for fixed-32 encodings, Silverlight support
    /// requires the use of an extended Serialize/Deserialize API (to avoid
    /// lack of Reflection.Emit support).
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// Uses the default encoding for the data-type.
        /// </summary>
        Default,
        /// <summary>
        /// Indicates that a signed format should be used
        /// </summary>
        ZigZag,
        /// <summary>
        /// Indicates that a two's complement / unsigned format should be used.
        /// </summary>
        TwosComplement,
        /// <summary>
        /// Indicates that a fixed-length format should be used; this may
        /// have performance benefits for large values.  Note that in
        /// Silverlight some additional work may be required to interact with
        /// this encoding, because the relevant methods cannot be
        /// implemented on that platform: specify 32 | 64 in the Deserialize
        /// method, and 32 only in the Serialize method.
        /// </summary>
        FixedSize,
        /// <summary>
        /// Indicates that a "group" is being used, where an element is
        /// represented by a distinct start and end marker; this sentinel
        /// approach avoids the obligation for the writer to pre-calculate
        /// the lengths of objects
        /// </summary>
        Group,
    }
}
