/// <summary>
/// A world troop's march state (attribute 15007), with the values of the matching MapTroopState.
/// </summary>
public enum ExpeditionState
{
    GoingMine = 1,
    GoHurt = 2,
    BackFromHurt = 4,
    BackFromMine = 6,
}
