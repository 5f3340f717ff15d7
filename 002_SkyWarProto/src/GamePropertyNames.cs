/// <summary>
/// Int attribute keys of bag items; UserGoldRes is the config id of the gold item.
/// </summary>
public static class GamePropertyNames
{
    public const int UserGoldRes = 10000;
    public const int CurrentCount = 10001;
    public const int UsedCount = 10002;
    public const int CfgId = 10003;
}
