/*
 * Opens the command center window for the building after the base selection feedback plays.
 */
using UnityEngine;

public class CommandCenterComponent : BuildingComponent {

    public override void OnSelect(Building building)
    {
        base.OnSelect(building);
        TCoreSystem<UISys>.Instance.OpenWindow("zuozhanzhongxin/fight_ui_window", true, UILayer.Dynamic, building);
    }
}
