/*
 * Payload sent from HeroActor to the FSM component: the event to fire, the path or target for
 * moves, and a callback for when the animation ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HeroActorFsmEvent : TActorComponentEvent<HeroActorFsmEvent>
{
    public HeroActorEvent Event;
    public Action CallbackWhenAnimOver;
    public List<Vector3> Path;
    public Vector3 target;
}
