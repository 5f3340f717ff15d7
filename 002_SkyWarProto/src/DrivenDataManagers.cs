/// <summary>
/// Driven-data manager id of bag goods (ieGameObjType in object updates).
/// </summary>
public enum DrivenDataManagers
{
    Good = 2,
}
