/// <summary>
/// Events of the main land's game-mode machine.
/// </summary>
public enum GameModeEvent
{
    StartBuild,
    StartEdit,
    Finish,
}
