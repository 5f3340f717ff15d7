/*
 * Moves the hero in a straight line from its position at Enter to the blackboard target over 0.2
 * seconds while idle plays. Execute interpolates each frame; once elapsed time passes 0.2 it
 * clamps the timer, snaps to the target, schedules any arrival callback through TimerSys and sends
 * Arrived. Exit resets the timer, which Enter does not.
 */
using System;
using UnityEngine;

public class HeroActorRushState : HeroActorStateBase
{
	private const float RUSH_TIME = 0.2f;


	private HeroActor m_hero;


	private float m_used_time;


	private Vector3 m_currTargetPos;


	private Vector3 m_originalPos;


	public HeroActorRushState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}


	public override void Enter()
	{
		base.Enter();
		this.m_hero = (this.Actor as HeroActor);
		this.m_originalPos = this.m_hero.HeroViewComponent.IsoPosition;
		this.m_currTargetPos = this.m_blackboard.target;
		this.PlayAnimation("idle", null);
	}


	public override void Execute()
	{
		base.Execute();
		Vector3 vector = Vector3.zero;
		this.m_used_time += UnityEngine.Time.deltaTime;
		if (this.m_used_time > 0.2f)
		{
			this.m_used_time = 0.2f;
			vector = this.m_currTargetPos;
			if (this.m_blackboard.callbackWhenArrive != null)
			{
				System.Action callback = this.m_blackboard.callbackWhenArrive;
				TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(delegate
				{
					callback();
					callback = null;
				}, 1);
			}
			HeroActorFsmEvent heroActorFsmEvent = TActorComponentEvent<HeroActorFsmEvent>.Create;
			heroActorFsmEvent.Event = HeroActorEvent.Arrived;
			this.m_hero.SendActorComponentEvent(heroActorFsmEvent);
		}
		else
		{
			// Linear interpolation by the elapsed fraction: at 0.05 s of 0.2 the hero sits a
			// quarter of the way from its start to the target.
			vector = this.m_originalPos + (this.m_currTargetPos - this.m_originalPos) * this.m_used_time / 0.2f;
		}
		this.m_hero.HeroViewComponent.SetIsoPos(vector);
	}


	public override void Exit()
	{
		base.Exit();
		// Needed because Enter never resets m_used_time; a value left at 0.2 would make the next
		// rush snap to its target on the first frame.
		this.m_used_time = 0f;
		this.m_originalPos = Vector3.zero;
		this.m_currTargetPos = Vector3.zero;
	}

}
