/// <summary>
/// Cell kinds of the battle report list.
/// </summary>
public enum FightRecordScrollCellType
{
    Main_Info,
    Prepare,
    Attack,
    Round,
}
