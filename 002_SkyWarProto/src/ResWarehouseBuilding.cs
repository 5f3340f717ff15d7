/*
 * Selecting the building opens the material storage window with the building passed as its
 * argument.
 */
using UnityEngine;

public class ResWarehouseBuilding : BuildingComponent
{
    public ResWarehouseBuilding() : base() { }

    public override void OnSelect(Building building)
    {
        base.OnSelect(building);

        TCoreSystem<UISys>.Instance.OpenWindow("cangku/MaterialStore_ui_window",
            true, UILayer.Dynamic, building);
    }
}
