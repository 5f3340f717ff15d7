/// <summary>
/// Equipment store building component.
/// </summary>
using UnityEngine;

public class EquipmentStoreComponent : BuildingComponent
{
    public EquipmentStoreComponent() : base() { }

	/// <summary>
	/// Selecting the building opens the equipment storage window, passing the building on as the
	/// window's argument.
	/// </summary>
	public override void OnSelect(Building building){
		base.OnSelect (building);
		TCoreSystem<UISys>.Instance.OpenWindow ("cangku/equipment_cangku_ui_window",true, UILayer.Dynamic,building);
	}
}
