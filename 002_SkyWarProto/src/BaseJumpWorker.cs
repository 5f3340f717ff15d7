/// <summary>
/// Base jump step: it publishes the event that clears the previous task's guide effect, and
/// subclasses call it first.
/// </summary>
public class BaseJumpWorker : ITaskJumpWorker
{
    public BaseJumpWorker(){}

    public virtual void DoJump(GameTask task)
    {
        //清除之前任务的主界面引导
        ClearPreviousTaskGuideEffect evt = GameEvents.Get<ClearPreviousTaskGuideEffect>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public virtual void Reset()
    {
        
    }
}
