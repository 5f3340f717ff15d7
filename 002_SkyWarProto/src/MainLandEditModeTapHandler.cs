/*
 * In edit mode, a tap either switches editing to another building or moves the one being edited.
 * The tap is raycast into the isometric scene. If it hits a different Building, a movable one
 * publishes an EditAnotherBuildingEvent with the tapped building and the current editing object,
 * and an immovable one shows a text tip. A hit on anything else, or no hit at all, moves the
 * selected building to the tapped cell.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Assets.UltimateIsometricToolkit.Scripts.physics;

public class MainLandEditModeTapHandler : ITapGestureHandler
{
	public MainLandEditModeTapHandler()
	{
	}

	public void OnTap(Gesture gesture)
	{
        Debug.Log("OnTap: " + gesture.position);
        GameObject target = null;
        var ray = Isometric.ScreenSpaceToIsoRay(gesture.position, Camera.main);
        IsoRaycastHit hit;
        if (IsoPhysics.Raycast(ray, out hit))
        {
            target = hit.Collider.gameObject;

            var editingBuilding = TCoreSystem<MainLandSys>.Instance.Context.SelectedObject;
            var actorTool = target.GetComponent<ActorController>();
            //if target not be editingBuilding
            if(actorTool != null && actorTool.Actor is Building
                && target != editingBuilding.gameObject)
            {
                var building = actorTool.Actor as Building;
                if(building.Config.isMovable)
                {
                    Debug.Log("publish edit another building event");
                    EditAnotherBuildingEvent evt = GameEvents.Get<EditAnotherBuildingEvent>();
                    evt.AnotherBuilding = actorTool.Actor as Building;
                    evt.CurrentEditingObject = TCoreSystem<MainLandSys>.Instance.Context.EditingObject;
                    TCoreSystem<EventSys>.Instance.Publish(evt);
                }
                else
                {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100051));
                }

                
            }
            else
            {
                MoveCurrentBuildingTo(gesture);
            }
        }
        else
        {
            MoveCurrentBuildingTo(gesture);
        }
	}

    /// <summary>
    /// Same conversion as in build mode: the tap position and the building's footprint give the
    /// cell stored in m_LogicX and m_LogicY.
    /// </summary>
    void MoveCurrentBuildingTo(Gesture gesture)
    {
        var building = TCoreSystem<MainLandSys>.Instance.Context.SelectedObject as Building;
        BuildingViewComponent viewComp = building.BuildingViewComponent;
        IntVector2 logicPos = GameUtils.ScreenPositionToLogicPosition(gesture.position, viewComp.m_Width, viewComp.m_Length);
        viewComp.m_LogicX = logicPos.x;
        viewComp.m_LogicY = logicPos.y;
    }
}
