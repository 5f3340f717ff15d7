/// <summary>
/// Plays the attack animation; the delegate given to PlayAnimation hands any blackboard arrival
/// callback to TimerSys with a frame count of 1, then sends an Attacked FSM event to the hero.
/// </summary>
public class HeroActorAttackState : HeroActorStateBase
{
	public HeroActorAttackState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}


	public override void Enter()
	{
		base.Enter();
		this.PlayAnimation("attack", delegate ()
		{
			if (this.m_blackboard.callbackWhenArrive != null)
			{
				// Copied to a local so the scheduled delegate keeps this callback even if the
				// blackboard field changes later.
				System.Action callback = this.m_blackboard.callbackWhenArrive;
				TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(delegate
				{
					callback();
					callback = null;
				}, 1);
			}
			HeroActorFsmEvent heroActorFsmEvent = TActorComponentEvent<HeroActorFsmEvent>.Create;
			heroActorFsmEvent.Event = HeroActorEvent.Attacked;
			((HeroActor)this.Actor).SendActorComponentEvent(heroActorFsmEvent);
		});
	}

}
