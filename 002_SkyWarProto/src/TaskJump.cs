/// <summary>
/// Task jump kinds, and workers that jump for a GameTask and reset.
/// </summary>
public enum TaskJumpType
{
    Building = 1,
    Demand = 2
}

public interface ITaskJumpWorker
{
    void DoJump(GameTask task);

    void Reset();
}
