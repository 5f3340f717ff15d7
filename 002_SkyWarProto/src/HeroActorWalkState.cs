/*
 * Walks the hero along the blackboard path one waypoint at a time at WalkSpeed. Enter aims at the
 * first point, setting a four-way facing and a unit direction; each Execute moves by direction
 * times speed times frame time, snapping to the waypoint once the remaining gap is shorter than
 * that step. After the last waypoint it schedules any arrival callback and sends Arrived; Exit
 * clears the path and index for the next walk.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroActorWalkState : HeroActorStateBase
{
	private List<Vector3> m_pathPoints;


	private HeroActor m_hero;


	/// <summary>
	/// Index of the waypoint currently walked to; it is 0 on Enter only because Exit resets it.
	/// </summary>
	private int m_stepIndex;


	private Vector3 m_currTargetPos;


	private Vector3 m_currDir;


	public HeroActorWalkState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}


	public override void Enter()
	{
		base.Enter();
		this.m_pathPoints = this.m_blackboard.path;
		this.m_hero = (this.Actor as HeroActor);
		Vector3 isoPosition = this.m_hero.HeroViewComponent.IsoPosition;
		// Requires a non-empty path; an empty list throws on this index.
		this.m_currTargetPos = this.m_pathPoints[this.m_stepIndex];
		Vector3 vector = this.m_currTargetPos - isoPosition;
		ActorDirection direction = this.GetDirection(vector);
		this.m_hero.HeroViewComponent.SetDirection(direction);
		this.m_currDir = vector.normalized;
		this.PlayAnimation("walk", null);
	}


	public override void Execute()
	{
		base.Execute();
		Vector3 isoPosition = this.m_hero.HeroViewComponent.IsoPosition;
		Vector3 vector = this.m_currDir * this.m_hero.WalkSpeed * UnityEngine.Time.deltaTime;
		// Example: at speed 2 and 0.05 s the step is 0.1, so a waypoint 0.08 away is snapped to,
		// and the leftover 0.02 is not carried into the next segment.
		if (Vector3.Distance(isoPosition, this.m_currTargetPos) < vector.magnitude)
		{
			isoPosition = this.m_currTargetPos;
			this.m_stepIndex++;
			this.PlayAnimation("walk", null);
			// Past the final waypoint the hero stays on it and direction and target are left
			// unchanged.
			if (this.m_stepIndex >= this.m_pathPoints.Count)
			{
				if (this.m_blackboard.callbackWhenArrive != null)
				{
					System.Action callback = this.m_blackboard.callbackWhenArrive;
					TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(delegate
					{
						callback();
						callback = null;
					}, 1);
				}
				HeroActorFsmEvent @default = TActorComponentEvent<HeroActorFsmEvent>.Default;
				@default.Event = HeroActorEvent.Arrived;
				this.m_hero.SendActorComponentEvent(@default);
			}
			else
			{
				// Facing and direction are recomputed from the snapped position, so each segment
				// runs straight to its own waypoint.
				this.m_currTargetPos = this.m_pathPoints[this.m_stepIndex];
				Vector3 vector2 = this.m_currTargetPos - isoPosition;
				ActorDirection direction = this.GetDirection(vector2);
				this.m_hero.HeroViewComponent.SetDirection(direction);
				this.m_currDir = vector2.normalized;
			}
		}
		else
		{
			isoPosition += vector;
		}
		this.m_hero.HeroViewComponent.SetIsoPos(isoPosition);
	}


	private ActorDirection GetDirection(Vector3 vector)
	{
		float num = Mathf.Abs(vector.z);
		float num2 = Mathf.Abs(vector.x);
		ActorDirection result;
		// Ties go to the x axis and a zero vector yields Left; for example (1, 0, -3) gives Down
		// because |z| 3 exceeds |x| 1.
		if (num > num2)
		{
			if (vector.z > 0f)
			{
				result = ActorDirection.Up;
			}
			else
			{
				result = ActorDirection.Down;
			}
		}
		else if (vector.x > 0f)
		{
			result = ActorDirection.Right;
		}
		else
		{
			result = ActorDirection.Left;
		}
		return result;
	}


	public override void Exit()
	{
		base.Exit();
		this.m_currDir = Vector3.zero;
		this.m_currTargetPos = Vector3.zero;
		this.m_pathPoints = null;
		this.m_stepIndex = 0;
	}

}
