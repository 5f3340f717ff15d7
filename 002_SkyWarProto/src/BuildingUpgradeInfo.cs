/// <summary>
/// Holds one building identifier as a plain, mutable public field.
/// </summary>
public class BuildingUpgradeInfo
{
    public int BuildingID;
}
