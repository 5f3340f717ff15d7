/// <summary>
/// A task chain (TaskLink): Id is the chain id, LinkType the task system it belongs to, and
/// CurrentTask the task the player works on now.
/// </summary>
public class GameTaskSeries : BaseDrivenDataModel
{
    public int LinkType;

    public GameTask CurrentTask;

    public int GetCurrentTaskProgress()
    {
        return CurrentTask == null ? 0 : CurrentTask.Progress;
    }

    public override void InitFromAttributes()
    {

    }

    public override void ResetState()
    {
        base.ResetState();
        Id = 0;
        LinkType = 0;
        CurrentTask = null;
    }
}
