using UnityEngine;

/// <summary>
/// The main land while its scene is loaded: the cameras and the game-mode context, whose state
/// machine goes from Normal to Build or Edit and back on Finish.
/// </summary>
public class MainLandSys : TCoreSystem<MainLandSys>
{
    private StateMachine<GameModeState, GameModeEvent> m_Fsm;

    public GameModeContext Context { get; private set; }

    public Camera MainCamera { get; private set; }

    public Camera UICamera
    {
        get { return TCoreSystem<UISys>.Instance.UICamera; }
    }

    public void OnEnterGame()
    {
        MainCamera = Camera.main;
        Context = new GameModeContext();

        m_Fsm = new StateMachine<GameModeState, GameModeEvent>();
        m_Fsm.In(GameModeState.Normal)
            .On(GameModeEvent.StartBuild).GoTo(GameModeState.Build)
            .On(GameModeEvent.StartEdit).GoTo(GameModeState.Edit)
            .Attach(new MainLandOpState(Context));
        m_Fsm.In(GameModeState.Build)
            .On(GameModeEvent.Finish).GoTo(GameModeState.Normal)
            .Attach(new MainLandOpState(Context));
        m_Fsm.In(GameModeState.Edit)
            .On(GameModeEvent.Finish).GoTo(GameModeState.Normal)
            .Attach(new MainLandOpState(Context));
        Context.SetStateMachine(m_Fsm);
        m_Fsm.Initialize(GameModeState.Normal);
        m_Fsm.Start();
    }

    public void OnLeaveGame()
    {
        if (m_Fsm != null)
            m_Fsm.Stop();
        MainCamera = null;
    }
}
