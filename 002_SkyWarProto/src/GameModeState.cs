/// <summary>
/// Modes of the main land: looking around, placing a new building, moving a building.
/// </summary>
public enum GameModeState
{
    Normal,
    Build,
    Edit,
}
