/// <summary>
/// Int attribute keys of equipment items.
/// </summary>
public static class EquipmentAttributes
{
    public const int Count = 10001;
    public const int ConfigId = 10002;
    public const int RefCount = 10003;
}
