/// <summary>
/// Kinds of hero combination.
/// </summary>
public enum CombineType
{
    SameRace,
    SameHome,
    Relationship,
}
