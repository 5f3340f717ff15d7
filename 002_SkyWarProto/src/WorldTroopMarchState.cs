/*
 * Moves a troop along a straight line from the context's start point to its target over the
 * server-given time span, and sends Arrived when the time is used up. Enter converts the server
 * start time to the local Time.time clock. It also shows an arrow line from start to target, which
 * Exit destroys.
 */
using System;
using UnityEngine;

public class WorldTroopMarchState : WorldTroopStateBase
{
    private Vector2 m_currDir;
    private Vector2 m_startPoint;
    private Vector2 m_arrivePoint;
    /// <summary>
    /// Server-clock times copied from FSMContext; their difference is the march duration.
    /// </summary>
    private UInt32 m_startTime;
    /// <summary>
    /// The march start expressed on the local Time.time clock, which Execute compares against.
    /// </summary>
    private float m_startTimeFloat;
    private UInt32 m_arriveTime;
    private GameObject m_arrowLine;

    public WorldTroopMarchState(SceneActor actor, WorldTroopBlackBoard blackboard)
        : base(actor, blackboard)
    {
    }

    public override void Enter()
    {
        base.Enter();
        this.m_startPoint = this.m_troop.FSMContext.startPoint;
        this.m_arrivePoint = this.m_troop.FSMContext.targetPoint;
        this.m_startTime = this.m_troop.FSMContext.startTime;
        this.m_arriveTime = this.m_troop.FSMContext.arriveTime;
        // Time.time is shifted back by how long ago the march started, so a march already under
        // way resumes midway. For example, Time.time 50 and a delta of 8 give 42.
        this.m_startTimeFloat = Time.time - TimeUtils.GetDeltaTime(this.m_startTime, TCoreSystem<CountdownSys>.Instance.GetCurrentTime());

        var dir = m_arrivePoint - m_startPoint;
        // If the start and target are equal, normalized returns the zero vector.
        m_currDir = dir.normalized;
        m_troop.ViewComponent.SetDirection(m_currDir);

        Vector2 startMapPos = m_startPoint; //地图的2维坐标
        Vector2 arrivePos = m_arrivePoint;
        // The map's 2D x,y are placed on the x,z ground plane with y 0 before conversion.
        Vector3 startPt = GameUtils.MapIsoPositionToWorldPosition(new Vector3(startMapPos.x, 0, startMapPos.y));
        Vector3 endPt = GameUtils.MapIsoPositionToWorldPosition(new Vector3(arrivePos.x, 0, arrivePos.y));
        GameObject oArrowLine = null;
        // A troop whose RoleId matches the player's own city id gets ArrowLine; any other troop
        // gets ArrowLineRed.
        if (this.m_troop.RoleId == TCoreSystem<WorldSys>.Instance.MyCityInfo.Id)
        {
            oArrowLine = GameUtils.LoadResource<GameObject>("Prefab/World/ArrowLine.prefab");
        }
        else
        {
            oArrowLine = GameUtils.LoadResource<GameObject>("Prefab/World/ArrowLineRed.prefab");
        }
        GameObject oArrowLineClone = GameUtils.InstantiateGameObject(oArrowLine, null);
        ArrowLineRenderer oArrowLineRenderer = oArrowLineClone.GetComponent<ArrowLineRenderer>();
        oArrowLineRenderer.Show(startPt, endPt, 2);
        // The instance is kept so Exit can destroy it.
        this.m_arrowLine = oArrowLineClone;
    }

    public override void Exit()
    {
        base.Exit();
        if (this.m_arrowLine != null)
        {
            GameObject.Destroy(this.m_arrowLine);
            // Clearing the reference lets a second Exit skip the destroy.
            this.m_arrowLine = null;
        }
    }

    public override void Execute()
    {
        base.Execute();
        Debug.Log("Time.time:" + Time.time);
        Debug.Log("m_startTimeFloat:" + m_startTimeFloat);
        Debug.Log("m_startTime:" + m_startTime);
        Debug.Log("m_arriveTime:" + m_arriveTime);
        // Elapsed local time divided by the server duration. For example, 42 to 50 over a duration
        // of 20 gives 0.4. Both times are unsigned, so arriveTime below startTime wraps around,
        // and equal times divide by zero.
        float percent = (Time.time - m_startTimeFloat) / (m_arriveTime - m_startTime);
        // Vector2.Lerp clamps percent to 0..1, so the troop stops exactly on the target once time
        // runs out.
        Vector2 moveTo = Vector2.Lerp(m_startPoint, m_arrivePoint, percent);
        Debug.Log("[execute] percent:" + percent);
        // Arrived is sent on every tick while percent is at least 1, and the position is still set
        // to the target on that tick.
        if (percent >= 1)
        {
            var evt = TActorComponentEvent<WorldTroopFsmEvent>.Default;
            evt.Event = WorldTroopEvent.Arrived;
            this.m_troop.SendActorComponentEvent(evt);
        }
        Debug.Log("set troop pos:" + moveTo);
        this.m_troop.Position = moveTo;
    }
}
