/*
 * Hall component with no behaviour of its own beyond BuildingComponent.
 */
using UnityEngine;

public class HallBuildingComponent : BuildingComponent
{
    public HallBuildingComponent() : base() { }
}
