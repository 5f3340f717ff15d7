/*
 * Declares an actor instance type that adds nothing to InstanceObject.
 */
using UnityEngine;

public class ActorInstance : InstanceObject
{
}
