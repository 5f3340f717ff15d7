/// <summary>
/// Building config type 3: the buildings (warehouse, store, command centre, ...) whose shop entry
/// describes their property.
/// </summary>
public enum BuildingCategory
{
    Other = 3,
}
