/// <summary>
/// ResConstant ids used by the resource collection.
/// </summary>
public static class ConstantEnum
{
    public const int CollectMinAmount = 10601;
}
