/*
 * Handles a troop at rest. Each tick it checks three cases in order. If the client model should be
 * destroyed, it publishes a WorldTroopBackEvent one frame later. If the troop is in its back way
 * from a mine, it records a return march in FSMContext and sends OccupyMineDefeat. Otherwise it
 * only logs that it is waiting.
 */
using DG.Tweening;
using UnityEngine;

public class WorldTroopIdleState : WorldTroopStateBase
{
    public WorldTroopIdleState(SceneActor actor, WorldTroopBlackBoard blackboard) : base(actor, blackboard)
    {
    }

    public override void Enter()
    {
        base.Enter();
    }

    public override void Execute()
    {
        base.Execute();
        // Without a context there is nowhere to store march data, so the tick is skipped.
        if (this.m_troop.FSMContext == null)
        {
            return;
        }
        if (this.m_troop.ShouldDestroyClientModel)
        {
            // The lambda reads this.m_troop when it runs one frame later, not when it is
            // scheduled.
            TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(() =>
            {
                var evt = GameEvents.Get<WorldTroopBackEvent>();
                evt.TheTroop = this.m_troop;
                TCoreSystem<EventSys>.Instance.Publish(evt);
            }, 1);
        }
        else if (this.m_troop.IsInBackWayFromMine)
        {
            // This mirrors the attack state's snapshot: the current position becomes the start,
            // and the current time is the start time for WorldTroopMarchState.Enter.
            this.m_troop.FSMContext.startTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            this.m_troop.FSMContext.isInBackway = true;
            this.m_troop.FSMContext.startPoint = this.m_troop.Position;
            this.m_troop.FSMContext.targetPoint = this.m_troop.TargetPoint;
            this.m_troop.FSMContext.arriveTime = this.m_troop.MarchArriveTime;
            this.m_troop.RefreshArriveCountDown();
            var evt = TActorComponentEvent<WorldTroopFsmEvent>.Default;
            evt.Event = WorldTroopEvent.OccupyMineDefeat;
            this.m_troop.SendActorComponentEvent(evt);

        }
        else
        {
            Debug.Log("wait for server data...");
        }
    }
}
