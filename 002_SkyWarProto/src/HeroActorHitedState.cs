/// <summary>
/// Plays the hit animation; the delegate given to PlayAnimation sends a HitOver FSM event to the
/// hero, and unlike the attack and skill states it runs no blackboard callback.
/// </summary>
public class HeroActorHitedState : HeroActorStateBase
{
	public HeroActorHitedState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}


	public override void Enter()
	{
		base.Enter();
		this.PlayAnimation("hit", delegate ()
		{
			HeroActorFsmEvent heroActorFsmEvent = TActorComponentEvent<HeroActorFsmEvent>.Create;
			heroActorFsmEvent.Event = HeroActorEvent.HitOver;
			((HeroActor)this.Actor).SendActorComponentEvent(heroActorFsmEvent);
		});
	}

}
