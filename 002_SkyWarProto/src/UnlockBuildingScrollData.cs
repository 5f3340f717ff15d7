/// <summary>
/// One unlock row: a building id and the added limit.
/// </summary>
public class UnlockBuildingScrollData {
    public int id;
    public int count;
}
