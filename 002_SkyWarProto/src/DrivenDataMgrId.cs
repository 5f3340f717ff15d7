/// <summary>
/// Driven-data manager id of the role object (ieGameObjType in object updates).
/// </summary>
public static class DrivenDataMgrId
{
    public const int Role = 1;
}
