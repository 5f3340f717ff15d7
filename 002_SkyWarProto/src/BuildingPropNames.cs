/// <summary>
/// Int attribute keys of buildings; uLevel is SGame.BuildingAttributeConst.ATTR_INT_LEVEL.
/// </summary>
public enum BuildingPropNames
{
    uLevel = 10005,
}
