namespace ProtoBuf.Meta
{
    /// <summary>
    /// Gets the method invoked when a Monitor-lock is seen to have more than one active thread.
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
