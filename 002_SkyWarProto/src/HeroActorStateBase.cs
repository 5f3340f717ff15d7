/*
 * Base class for the hero FSM states: it keeps the shared blackboard and plays animations through
 * the actor's controller. Inside a FightSceneController scene it plays with a direct callback.
 * Elsewhere it registers the completion callback and then asks the view component to play.
 */
using UnityEngine;
using System;

public class HeroActorStateBase : BaseActorState
{
    protected HeroBlackboard m_blackboard;
    public HeroActorStateBase(SceneActor actor, HeroBlackboard blackboard)
        : base(actor)
    {
        m_blackboard = blackboard;
    }

    protected void PlayAnimation(string anim, Action call_back = null)
    {
        var hero = Actor as HeroActor;
        var ctrl = TCoreSystem<SceneMgr>.Instance.CurrentSceneController;
        if (ctrl is FightSceneController)
        {
            // In fight scenes idle2 plays as idle and drops the callback, so a state waiting for
            // idle2 to finish gets no completion call there.
            if (string.Equals(anim, "idle2"))
            {
                anim = "idle";
                call_back = null;
            }
            hero.m_ActorController.PlayAnimWithCallBack(anim, call_back);
        }
        else
        {
            hero.m_ActorController.SetAniCompleteCallBack(anim, call_back);
            hero.HeroViewComponent.PlayAnimation(anim);
        }
    }

    protected void ClearAnimationCallback(string anim)
    {
        var hero = Actor as HeroActor;
        // Removes only the Compelete callback registered for this animation name.
        hero.m_ActorController.RemoveCallback(anim, ActorController.ActorAnimCbType.Compelete);
    }
}
