/*
 * Base for troop states: keeps the shared blackboard and the owner cast to WorldTroop, and logs
 * the concrete state type on each Enter.
 */
using System;

using UnityEngine;

public class WorldTroopStateBase : BaseActorState
{
    protected WorldTroopBlackBoard m_blackboard;
    protected WorldTroop m_troop;
    public WorldTroopStateBase(SceneActor actor, WorldTroopBlackBoard blackboard) : base(actor)
    {
        m_blackboard = blackboard;
        m_troop = actor as WorldTroop;
    }

    public override void Enter()
    {
        base.Enter();
        Debug.Log("Enter:" + this.GetType());
    }

    protected void PlayAnimation(string animName, Action call_back)
    {
    }
}
