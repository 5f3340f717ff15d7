/// <summary>
/// A state of the main land's game-mode machine; holds the object the player has selected in it.
/// </summary>
public class MainLandOpState : BaseGameState<GameModeContext>
{
    public MainLandOpState(GameModeContext context) : base(context)
    {
    }

    public SceneActor SelectedObject { get; set; }
}
