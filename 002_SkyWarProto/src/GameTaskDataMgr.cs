/// <summary>
/// Holds the task series under GameTaskType.NotView; its events tell the task windows of changes.
/// </summary>
[RegisterDrivenDataMgr((int)GameTaskType.NotView)]
public class GameTaskDataMgr : DrivenDataMgr<GameTaskSeries>
{
}
