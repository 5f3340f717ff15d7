using zenrelin;

/// <summary>
/// One task of a series: its table row, the series that owns it, its state and progress count.
/// </summary>
public class GameTask
{
    /// <summary>
    /// Values are the server's Task.ieState.
    /// </summary>
    public enum GameTaskState
    {
        Activated = 0,
        Completed = 1,
        SerieCompleted = 2
    }

    public ResTask Data;

    public GameTaskSeries Owner;

    public GameTaskState State;

    public int Progress;

    public GameTask(ResTask data, GameTaskSeries owner, GameTaskState state, int progress)
    {
        Data = data;
        Owner = owner;
        State = state;
        Progress = progress;
    }
}
