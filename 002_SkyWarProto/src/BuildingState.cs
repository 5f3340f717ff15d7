/// <summary>
/// States of a building's state machine (BuildingFsmComponent) and of its effects.
/// </summary>
public enum BuildingState
{
    Idle,
    Working,
    Upgrading,
    Working_Start,
    Working_Finish,
}
