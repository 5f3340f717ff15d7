/// <summary>
/// Attribute keys are grouped into ranges of 10000 by value type: strings 1–10000, ints
/// 10001–20000, then uint, long, ulong, short, ushort and byte. So ATTR_INT_MONEY (10002) is an int
/// key and ATTR_BYTE_MOVABLE (70002) is a byte key.
/// </summary>
public static class PlayerAttributeConst
{
    public const int ATTR_STR_START = 1;
    public const int ATTR_STR_END = 10000;
    public const int ATTR_INT_START = 10001;
    public const int ATTR_INT_MONEY = 10002;
    public const int ATTR_INT_END = 20000;
    public const int ATTR_UINT_START = 20001;
    public const int ATTR_UINT_END = 30000;
    public const int ATTR_LONG_START = 30001;
    public const int ATTR_LONG_END = 40000;
    public const int ATTR_ULONG_START = 40001;
    public const int ATTR_ULONG_END = 50000;
    public const int ATTR_SHORT_START = 50001;
    public const int ATTR_SHORT_END = 60000;
    public const int ATTR_USHORT_START = 60001;
    public const int ATTR_USHORT_END = 70000;
    public const int ATTR_BYTE_START = 70001;
    public const int ATTR_BYTE_MOVABLE = 70002;
    public const int ATTR_BYTE_END = 80000;
}
