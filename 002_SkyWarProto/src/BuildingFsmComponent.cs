/*
 * Drives a building through Idle, Working and Upgrading with a table-built state machine and
 * republishes entries and exits as C# events. Initialize declares the transitions and attaches a
 * BuildingUpgradeState to Upgrading. The machine starts in Idle only when the actor is
 * instantiated, and at that point the component also subscribes to BuildingFsmEvent, so other
 * components trigger transitions by sending that event to the owner. Uninstantiation unsubscribes
 * and stops the machine, so the state queries read the machine built in Initialize.
 */
using SGame;

public class BuildingFsmComponent : ActorComponent
{
    private StateMachine<BuildingState, BuildingEvent> stateMachine;

    public delegate void StateChangeHandler();

    /// <summary>
    /// Backing event raised by OnEnterIdleState; outside code subscribes through onEnterIdleState,
    /// and the other three pairs follow the same pattern.
    /// </summary>
    private event StateChangeHandler enterIdleHandler;
    public event StateChangeHandler onEnterIdleState
    {
        add { enterIdleHandler += value; }
        remove { enterIdleHandler -= value; }
    }

    private event StateChangeHandler enterUpgradeHandler;
    public event StateChangeHandler onEnterUpgradeState
    {
        add { enterUpgradeHandler += value; }
        remove { enterUpgradeHandler -= value; }
    }

    private event StateChangeHandler exitUpgradeHandler;
    public event StateChangeHandler onExitUpgradeState
    {
        add { exitUpgradeHandler += value; }
        remove { exitUpgradeHandler -= value; }
    }

    private event StateChangeHandler enterWorkHandler;
    public event StateChangeHandler onEnterWorkState
    {
        add { enterWorkHandler += value; }
        remove { enterWorkHandler -= value; }
    }

    public override void Initialize()
    {
        SceneActor actor = GetOwner();

        stateMachine = new StateMachine<BuildingState, BuildingEvent>();

        // Idle can move to Working or Upgrading; any other event fired in Idle has no transition
        // declared here.
        stateMachine.In(BuildingState.Idle)
            .On(BuildingEvent.StartWork).GoTo(BuildingState.Working)
            // building could upgrade while idle.
            .On(BuildingEvent.StartUpgrade).GoTo(BuildingState.Upgrading)
            .ExecuteOnEnter(OnEnterIdleState);

        // Working returns to Idle on cancel or finish, or moves straight to Upgrading without
        // passing through Idle.
        stateMachine.In(BuildingState.Working)
            .On(BuildingEvent.WorkCanceled).GoTo(BuildingState.Idle)
            .On(BuildingEvent.WorkFinished).GoTo(BuildingState.Idle)
            .On(BuildingEvent.StartUpgrade).GoTo(BuildingState.Upgrading)
            .ExecuteOnEnter(OnEnterWorkState);

        // Upgrading is the only state here with an attached state object, so its Enter and Exit
        // start and stop the upgrade countdown; it can only leave to Idle.
        stateMachine.In(BuildingState.Upgrading)
            .On(BuildingEvent.UpgradeImmediatelyFinish).GoTo(BuildingState.Idle)
            .On(BuildingEvent.UpgradeCanceled).GoTo(BuildingState.Idle)
            .Attach(new BuildingUpgradeState(actor))
            .ExecuteOnEnter(OnEnterUpgradeState)
            .ExecuteOnExit(OnExitUpgradeState);

        base.Initialize();
    }

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);//always execut first to process dependency issue
        StartFSM();
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
        StopFSM();
    }

    void StartFSM()
    {
        StateMachine<BuildingState, BuildingEvent> fsm = stateMachine;

        // Every start begins in Idle, whatever state the machine held before the previous stop.
        fsm.Initialize(BuildingState.Idle);

        fsm.Start();

        // Subscribed after Start so a BuildingFsmEvent is only fired into a running machine.
        m_OwnerActor.RegisterComponentEvent<BuildingFsmEvent>(HandleComponentToState);
    }

    void StopFSM()
    {
        // Unsubscribed before Stop, mirroring StartFSM's order.
        m_OwnerActor.UnRegisterComponentEvent<BuildingFsmEvent>(HandleComponentToState);

        stateMachine.Stop();
    }

    public bool IsUpgradeState
    {
        get
        {
            return stateMachine.CurrentStateId == BuildingState.Upgrading;
        }
    }

    public BuildingState CurrentState
    {
        get
        {
            return stateMachine.CurrentStateId;
        }
    }

    public BaseActorState GetCurrentStateObject()
    {
        return stateMachine.CurrentStateObject as BaseActorState;
    }

    /// <summary>
    /// Returns null outside Upgrading; in Upgrading the current state object is the attached
    /// BuildingUpgradeState, whose countdown is set by its Enter.
    /// </summary>
    public CountDown GetUpgradeCountDown()
    {
        if (!IsUpgradeState)
        {
            return null;
        }

        BuildingUpgradeState upgradeStateObj = stateMachine.CurrentStateObject as BuildingUpgradeState;
        return upgradeStateObj.UpgradeCountdown;
    }

    /// <summary>
    /// Sending a BuildingFsmEvent to the owner fires its Event on the machine; events of other
    /// types are ignored.
    /// </summary>
    void HandleComponentToState(IActorComponentEvent evt)
    {
        BuildingFsmEvent buildingFsmEvent = evt as BuildingFsmEvent;
        if (buildingFsmEvent != null)
        {
            stateMachine.Fire(buildingFsmEvent.Event);
        }
    }

    /// <summary>
    /// Each hook checks for null, so entering or leaving a state with no subscribers does nothing.
    /// </summary>
    void OnEnterIdleState()
    {
        if (enterIdleHandler != null)
        {
            enterIdleHandler();
        }
    }

    void OnEnterWorkState()
    {
        if (enterWorkHandler != null)
        {
            enterWorkHandler();
        }
    }

    void OnEnterUpgradeState()
    {
        if (enterUpgradeHandler != null)
        {
            enterUpgradeHandler();
        }
    }

    void OnExitUpgradeState()
    {
        if (exitUpgradeHandler != null)
        {
            exitUpgradeHandler();
        }
    }
}
