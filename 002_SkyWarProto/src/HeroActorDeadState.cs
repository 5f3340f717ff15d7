/// <summary>
/// Plays the die animation and, in its completion delegate, destroys the hero through ActorFactory
/// by its serial ID.
/// </summary>
public class HeroActorDeadState : HeroActorStateBase
{
	public HeroActorDeadState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}


	public override void Enter()
	{
		base.Enter();
		this.PlayAnimation("die", delegate ()
		{
			ActorFactory<HeroActor>.Instance.DestroyActor(this.Actor.m_SerialID);
		});
	}

}
