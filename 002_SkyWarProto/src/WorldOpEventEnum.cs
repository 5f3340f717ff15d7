/// <summary>
/// Events of the world scene's operation state machine (WorldSys); the machine has one state, so
/// none is fired yet.
/// </summary>
public enum WorldOpEventEnum
{
    None,
}
