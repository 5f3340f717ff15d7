/// <summary>
/// Facing of a directional actor view.
/// </summary>
public enum ActorDirection
{
    Down,
    Left,
    Right,
    Up,
}
