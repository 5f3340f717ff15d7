/// <summary>
/// Chat channels; three exist, numbered from World.
/// </summary>
public enum ChatChannel
{
    World = 0,
}
