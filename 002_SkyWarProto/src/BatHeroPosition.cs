/// <summary>
/// Hero places in a battle formation.
/// </summary>
public enum BatHeroPosition
{
    HeroPosLimit = 5,
}
