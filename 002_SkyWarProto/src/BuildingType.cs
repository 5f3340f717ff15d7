/// <summary>
/// Kinds compared with a building config's type. House and Wall lie past the categories the
/// shipped shop table uses (0 to 3), so no shipped building is one.
/// </summary>
public enum BuildingType
{
    None = -1,
    House = 4,
    Wall = 5,
}
