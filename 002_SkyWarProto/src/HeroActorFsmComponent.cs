/*
 * Drives the hero's animation states with a StateMachine whose transitions are built in
 * Initialize. Actor methods send HeroActorFsmEvent objects, and HandleComponentToState copies
 * their target, path and callback into a blackboard shared by all state objects before firing the
 * event. The machine starts in Idle on instantiate and is executed on every Normal update once
 * started.
 */
using UnityEngine;

public class HeroActorFsmComponent : ActorComponent
{
    StateMachine<HeroActorState, HeroActorEvent> stateMachine;

    /// <summary>
    /// This one instance is passed to every state, so values written by HandleComponentToState are
    /// visible to whichever state the event enters.
    /// </summary>
    private HeroBlackboard m_blackboard = new HeroBlackboard();

    public override void Initialize()
    {
        base.Initialize();

        //build state machine
        StateMachine<HeroActorState, HeroActorEvent> _fsm = new StateMachine<HeroActorState, HeroActorEvent>();

        // Idle is the hub that all action events start from. Every state except Dead returns to
        // Idle on its finish event: Arrived, Attacked, Skilled or HitOver.
        _fsm.In(HeroActorState.Idle)
            .On(HeroActorEvent.WalkTo).GoTo(HeroActorState.Walking)
            .On(HeroActorEvent.Rush).GoTo(HeroActorState.Rushing)
            .On(HeroActorEvent.BeginAttack).GoTo(HeroActorState.Attack)
            .On(HeroActorEvent.BeginSkill).GoTo(HeroActorState.Skill)
            .On(HeroActorEvent.GetKilled).GoTo(HeroActorState.Dead)
            .On(HeroActorEvent.GetHit).GoTo(HeroActorState.Hited)
            .Attach(new HeroActorIdleState(GetOwner(), m_blackboard));

        _fsm.In(HeroActorState.Walking)
            .On(HeroActorEvent.Arrived).GoTo(HeroActorState.Idle)
            .Attach(new HeroActorWalkState(GetOwner(), m_blackboard));

        _fsm.In(HeroActorState.Attack)
            .On(HeroActorEvent.Attacked).GoTo(HeroActorState.Idle)
            .Attach(new HeroActorAttackState(GetOwner(), m_blackboard));

        _fsm.In(HeroActorState.Skill)
            .On(HeroActorEvent.Skilled).GoTo(HeroActorState.Idle)
            .Attach(new HeroActorSkillState(GetOwner(), m_blackboard));

        _fsm.In(HeroActorState.Rushing)
            .On(HeroActorEvent.Arrived).GoTo(HeroActorState.Idle)
            .Attach(new HeroActorRushState(GetOwner(), m_blackboard));

        // Dead lists no transitions, so nothing in this table leads out of it.
        _fsm.In(HeroActorState.Dead)
            .Attach(new HeroActorDeadState(GetOwner(), m_blackboard));

        // Hited also accepts GetKilled and Rush, so a hit hero can die or rush to a target without
        // first returning to Idle.
        _fsm.In(HeroActorState.Hited)
            .On(HeroActorEvent.HitOver).GoTo(HeroActorState.Idle)
            .On(HeroActorEvent.GetKilled).GoTo(HeroActorState.Dead)
            .On(HeroActorEvent.Rush).GoTo(HeroActorState.Rushing)
            .Attach(new HeroActorHitedState(GetOwner(), m_blackboard));


        stateMachine = _fsm;
    }

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        // StartFSM initializes to Idle and executes once before the handler is registered, so
        // events arrive only after the machine is running.
        StartFSM();

        m_OwnerActor.RegisterComponentEvent<HeroActorFsmEvent>(HandleComponentToState);
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
        // Only the listener is removed here; the machine is not stopped, and the next OnActorInst
        // reinitializes it to Idle.
        m_OwnerActor.UnRegisterComponentEvent<HeroActorFsmEvent>(HandleComponentToState);
    }

    private void StartFSM()
    {
        StateMachine<HeroActorState, HeroActorEvent> _fsm = stateMachine;

        _fsm.Initialize(HeroActorState.Idle);
        _fsm.Start();
        _fsm.Execute();
    }

    public override ActorComponent.UpdateType m_UpdateType
    {
        get
        {
            return UpdateType.Normal;
        }
    }

    public override void Update()
    {
        base.Update();
        // Executes only after Start, so updates before the first instantiate do nothing.
        if (stateMachine.IsStarted)
        {
            stateMachine.Execute();
        }
    }

    private void HandleComponentToState(IActorComponentEvent evt)
    {
        HeroActorFsmEvent heroEvt = evt as HeroActorFsmEvent;
        // Every event overwrites all three blackboard fields, so states read the values of the
        // latest event sent.
        m_blackboard.target = heroEvt.target;
        m_blackboard.path = heroEvt.Path;
        m_blackboard.callbackWhenArrive = heroEvt.CallbackWhenAnimOver;
        if (heroEvt != null)
        {
            // Fire gets no extra argument; states receive their data only through the blackboard.
            stateMachine.Fire(heroEvt.Event, null);
        }
    }
}
