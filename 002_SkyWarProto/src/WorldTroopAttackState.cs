/*
 * Handles a troop's attack phase. Each tick it waits until the troop reports being in its back way
 * from the attack. It then stores a return march in the shared FSMContext, refreshes the arrival
 * countdown and sends AttackCompleted. On Exit it swaps the troop's start and target points.
 */
using UnityEngine;

public class WorldTroopAttackState : WorldTroopStateBase
{
    private static int m_durationTime;

    public WorldTroopAttackState(SceneActor actor, WorldTroopBlackBoard blackboard) : base(actor, blackboard)
    {
    }

    public override void Enter()
    {
        base.Enter();
        // The `as` cast yields null if the actor is not a WorldTroop, and Execute and Exit would
        // then throw.
        this.m_troop = this.Actor as WorldTroop;

        // The static value is shared by every instance, so it is only fetched while it is zero or
        // less.
        if (m_durationTime <= 0)
        {
            m_durationTime = ConstantData.GetValue(10719);
        }
    }

    public override void Execute()
    {
        base.Execute();
        if (this.m_troop.IsInBackWayFromAttack)
        {
            // These context fields are what WorldTroopMarchState.Enter reads, so they are filled
            // before the event is sent.
            this.m_troop.FSMContext.startTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            this.m_troop.FSMContext.isInBackway = true;
            this.m_troop.FSMContext.startPoint = this.m_troop.Position;
            this.m_troop.FSMContext.targetPoint = this.m_troop.TargetPoint;
            this.m_troop.FSMContext.arriveTime = this.m_troop.MarchArriveTime;
            this.m_troop.RefreshArriveCountDown();
            var evt = TActorComponentEvent<WorldTroopFsmEvent>.Default;
            evt.Event = WorldTroopEvent.AttackCompleted;
            this.m_troop.SendActorComponentEvent(evt);
        }
        else
        {
            Debug.Log("attacking, waiting for server data");
        }
    }

    public override void Exit()
    {
        base.Exit();
        // Exit runs after Execute has copied TargetPoint into the context. The swap turns start A
        // and target B into start B and target A.
        var temp = this.m_troop.TargetPoint;
        this.m_troop.TargetPoint = this.m_troop.StartPoint;
        this.m_troop.StartPoint = temp;
    }
}
