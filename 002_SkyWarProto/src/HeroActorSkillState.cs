/// <summary>
/// Plays the skill animation; its completion delegate hands any blackboard arrival callback to
/// TimerSys with a frame count of 1, then sends a Skilled FSM event to the hero.
/// </summary>
public class HeroActorSkillState : HeroActorStateBase
{
	public HeroActorSkillState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}


	public override void Enter()
	{
		base.Enter();
		this.PlayAnimation("skill", delegate ()
		{
			if (this.m_blackboard.callbackWhenArrive != null)
			{
				// The local copy keeps this callback fixed for the scheduled delegate, whatever
				// later happens to the blackboard field.
				System.Action callback = this.m_blackboard.callbackWhenArrive;
				TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(delegate
				{
					callback();
					callback = null;
				}, 1);
			}
			HeroActorFsmEvent heroActorFsmEvent = TActorComponentEvent<HeroActorFsmEvent>.Create;
			heroActorFsmEvent.Event = HeroActorEvent.Skilled;
			((HeroActor)this.Actor).SendActorComponentEvent(heroActorFsmEvent);
		});
	}

}
