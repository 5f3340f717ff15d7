/*
 * Holds the latest FSM event's target, path and completion callback for the hero states to read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroBlackboard 
{
    public Vector3 target;
    public List<Vector3> path;
    public Action callbackWhenArrive;
}
