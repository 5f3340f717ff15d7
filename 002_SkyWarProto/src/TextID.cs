/// <summary>
/// ResText ids of system messages.
/// </summary>
public enum TextID
{
    TEXT_NETWORK_TIMEOUT_RECONNECT = 16,
}
