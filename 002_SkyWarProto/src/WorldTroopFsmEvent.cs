/*
 * Component event carrying one troop event for WorldTroopFsmComponent to fire.
 */
using UnityEngine;

public class WorldTroopFsmEvent : TActorComponentEvent<WorldTroopFsmEvent>
{
    public WorldTroopEvent Event;
}
