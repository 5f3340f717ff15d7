/// <summary>
/// Driven-data manager ids of the task data.
/// </summary>
public enum GameTaskType
{
    NotView = -104,
}
