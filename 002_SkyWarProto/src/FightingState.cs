/// <summary>
/// The fight replay while the arena scene is loaded: Enter sets up the scene from the display
/// manager set before the scene load and starts the replay; Leave ends it.
/// </summary>
public class FightingState : TCoreSystem<FightingState>
{
    /// <summary>
    /// Replay steps stop chaining once this is false.
    /// </summary>
    public static bool m_is_playing = false;

    private FightDisplayMgr m_FightDisplayMgr;

    public void SetFightDisplayMgr(FightDisplayMgr mgr)
    {
        m_FightDisplayMgr = mgr;
    }

    public FightDisplayMgr GetFightDisplayMgr()
    {
        return m_FightDisplayMgr;
    }

    public void Enter()
    {
        m_is_playing = true;
        m_FightDisplayMgr.InitScene();
        m_FightDisplayMgr.BeginPlay();
    }

    /// <summary>
    /// The heroes of the replay go with it.
    /// </summary>
    public void Leave()
    {
        m_is_playing = false;
        ActorFactory<HeroActor>.Instance.ClearAll(false);
    }
}
