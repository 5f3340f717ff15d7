using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// Provides storage for additional data in a protocol-buffer
    /// serialization.
    /// </summary>
    public interface IExtension
        {
            /// <summary>
            /// Requests a stream into which new data can be appended, informing
            /// the extension where the data is destined.
            /// </summary>
            System.IO.Stream BeginAppend();
            /// <summary>
            /// Indicates that writing is complete; allows the extension storage
            /// to update any additional fields provided (stream positions,
            /// additional lengths, etc).
            /// </summary>
            void EndAppend(System.IO.Stream stream, bool commit);
            /// <summary>
            /// Starts taking raw bytes from the extension; this is should only
            /// be performed once per instance (however many IExtension api's it
            /// offers).
            /// </summary>
            System.IO.Stream BeginQuery();
            /// <summary>
            /// Signals that the raw data taken via BeginQuery() is no longer needed.
            /// </summary>
            void EndQuery(System.IO.Stream stream);
            /// <summary>
            /// Retrieves the current length of the extension data
            /// </summary>
            int GetLength();
        }
}
