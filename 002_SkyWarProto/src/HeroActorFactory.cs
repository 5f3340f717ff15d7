/*
 * Creates and destroys HeroActor instances for ActorType.Hero and is registered through the
 * RegisterActoryFactory attribute. On top of the base handling, it adds a HeroActorFsmComponent at
 * creation and removes it at destruction, which ties the state machine to each actor's lifetime.
 */
using System.Linq.Expressions;
using UnityEngine;
using zenrelin;

public class HeroActorCreateParam : ActorCreateParam
{
    public int HeroId;
}

[RegisterActoryFactory(typeof(HeroActorFactory))]
public class HeroActorFactory : ActorFactory<HeroActor>
{
    public override ActorType GetSceneActorType()
    {
        return ActorType.Hero;
    }

    protected override void OnCreateActor(HeroActor actor, ActorCreateParam param)
    {
        base.OnCreateActor(actor, param);

        //hero's fsm component
        HeroActorFsmComponent comp = new HeroActorFsmComponent();
        actor.AddActorComponent(comp);
    }

    protected override void OnDestroyActor(HeroActor actor)
    {
        base.OnDestroyActor(actor);
        //remove hero's fsm component
        actor.RemoveActorComponent<HeroActorFsmComponent>();
    }
}
