/// <summary>
/// General building component.
/// </summary>
using UnityEngine;

public class GeneralBuildingComponent : BuildingComponent
{
    public GeneralBuildingComponent() : base() { }

    /// <summary>
    /// Only logs the selection; it neither calls the base OnSelect nor opens a window.
    /// </summary>
    public override void OnSelect(Building building)
    {
        Debug.Log("Select a general building");
    }
}
