/// <summary>
/// Driven-data manager id of equipment (ieGameObjType in object updates).
/// </summary>
public enum AccountDrivenType
{
    Equipment = 3,
}
