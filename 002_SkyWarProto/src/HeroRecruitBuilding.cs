/*
 * On selection, asks HeroRecruitSys to prepare recruiting and opens this building's recruit window
 * from the callback it is given.
 */
using UnityEngine;

public class HeroRecruitBuilding : BuildingComponent
{

    public HeroRecruitBuilding() : base()
    {

    }

    public override void OnSelect(Building building)
    {
        base.OnSelect(building);

        TCoreSystem<HeroRecruitSys>.Instance.SafeOpenRecruitWindow(new System.Action(delegate ()
        {
            TCoreSystem<UISys>.Instance.OpenWindow("hero/building_recruit_window", 
                true, UILayer.Dynamic, building);
        }));
    }
}
