/// <summary>
/// Ids of the client-side driven-data managers; they match NativeDrivenDataSystemType.
/// </summary>
public static class DrivenDataType
{
    public const int BuildingOrder = -100;
    public const int Building = -102;
    public const int Production = -103;
}
