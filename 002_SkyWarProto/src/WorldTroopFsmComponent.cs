/*
 * Runs a troop's state machine as an actor component. Initialize builds the transitions,
 * OnActorInst starts the machine in Idle and listens for WorldTroopFsmEvent component events,
 * Update executes the current state each frame while started, and OnActorUnInst stops it and
 * removes the listener. Events reach the machine either through that component event or through
 * Fire.
 */
using UnityEngine;

/// <summary>
/// Empty store; a single instance is shared by every state of one component.
/// </summary>
public class WorldTroopBlackBoard
{
	
}

public class WorldTroopFsmComponent : ActorComponent
{
    private StateMachine<WorldTroopState, WorldTroopEvent> m_stateMachine;

    private WorldTroopBlackBoard m_blackboard = new WorldTroopBlackBoard();

    public override void Initialize()
    {
        base.Initialize();

        StateMachine<WorldTroopState, WorldTroopEvent> fsm = new StateMachine<WorldTroopState, WorldTroopEvent>();
        // Idle accepts the start events plus OccupyMineDefeat, which sends the troop straight to
        // MarchBackFromMine. Arrived ends each march: March goes to Attack and the others to Idle.
        // Recall works only from March and MarchToMine, and AttackCompleted moves Attack to
        // MarchBack.
        fsm.In(WorldTroopState.Idle)
            .On(WorldTroopEvent.StartMarch).GoTo(WorldTroopState.March)
            .On(WorldTroopEvent.StartMarchBack).GoTo(WorldTroopState.MarchBack)
            .On(WorldTroopEvent.StartMarchToMine).GoTo(WorldTroopState.MarchToMine)
            .On(WorldTroopEvent.StartMarchBackFromMine).GoTo(WorldTroopState.MarchBackFromMine)
            .On(WorldTroopEvent.OccupyMineDefeat).GoTo(WorldTroopState.MarchBackFromMine)
            .Attach(new WorldTroopIdleState(this.GetOwner(), m_blackboard));

        fsm.In(WorldTroopState.March)
           .On(WorldTroopEvent.Arrived).GoTo(WorldTroopState.Attack)
           .On(WorldTroopEvent.Recall).GoTo(WorldTroopState.MarchBack)
           .Attach(new WorldTroopMarchState(this.GetOwner(), m_blackboard));

        fsm.In(WorldTroopState.MarchBack)
           .On(WorldTroopEvent.Arrived).GoTo(WorldTroopState.Idle)
           .Attach(new WorldTroopMarchState(this.GetOwner(), m_blackboard));

        fsm.In(WorldTroopState.Attack)
           .On(WorldTroopEvent.AttackCompleted).GoTo(WorldTroopState.MarchBack)
           .Attach(new WorldTroopAttackState(this.GetOwner(), m_blackboard));

        fsm.In(WorldTroopState.MarchToMine)
           .On(WorldTroopEvent.Arrived).GoTo(WorldTroopState.Idle)
           .On(WorldTroopEvent.Recall).GoTo(WorldTroopState.MarchBackFromMine)
           .Attach(new WorldTroopMarchState(this.GetOwner(), m_blackboard));

        fsm.In(WorldTroopState.MarchBackFromMine)
           .On(WorldTroopEvent.Arrived).GoTo(WorldTroopState.Idle)
           .Attach(new WorldTroopMarchState(this.GetOwner(), m_blackboard));

        m_stateMachine = fsm;
    }

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        Debug.LogWarning("StartFSM");
        StartFSM();
        m_OwnerActor.RegisterComponentEvent<WorldTroopFsmEvent>(HandleComponentToState);
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
        m_stateMachine.Stop();
        m_OwnerActor.UnRegisterComponentEvent<WorldTroopFsmEvent>(HandleComponentToState);
    }

    private void StartFSM()
    {
        StateMachine<WorldTroopState, WorldTroopEvent> fsm = m_stateMachine;
        // Executes once right after starting so Idle runs before the first Update.
        fsm.Initialize(WorldTroopState.Idle);
        fsm.Start();
        fsm.Execute();
    }

    private void HandleComponentToState(IActorComponentEvent evt)
    {
        // Events of any other type are ignored.
        WorldTroopFsmEvent typedEvt = evt as WorldTroopFsmEvent;
        if (typedEvt != null)
        {
            m_stateMachine.Fire(typedEvt.Event);
        }
    }

    public override UpdateType m_UpdateType
    {
        get
        {
            return UpdateType.Normal;
        }
    }

    public override void Update()
    {
        base.Update();

        if (m_stateMachine.IsStarted)
        {
            m_stateMachine.Execute();
        }
    }

    public void Fire (WorldTroopEvent evt)
    {
        m_stateMachine.Fire(evt);
    }
}
