/// <summary>
/// Ids of the client-side driven-data managers: the order and building ones match NativeDrivenDataSystemType; Production (-103) is the next one.
/// </summary>
public static class DrivenDataType
{
    public const int BuildingOrder = -100;
    public const int Building = -102;
    public const int Production = -103;
}
