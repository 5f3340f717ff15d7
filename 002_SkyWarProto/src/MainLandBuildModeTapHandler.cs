/*
 * In build mode, every tap moves the selected building to the logic cell under the finger, using
 * the building's width and length for the conversion. The selected object must be a Building;
 * otherwise the cast gives null and the next access throws.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class MainLandBuildModeTapHandler : ITapGestureHandler
{
    public MainLandBuildModeTapHandler()
    {
    }

    public void OnTap(Gesture gesture)
    {
        MoveCurrentBuildingTo(gesture);
    }

    void MoveCurrentBuildingTo(Gesture gesture)
    {
        var building = TCoreSystem<MainLandSys>.Instance.Context.SelectedObject as Building;
        BuildingViewComponent viewComp = building.BuildingViewComponent;
        IntVector2 logicPos = GameUtils.ScreenPositionToLogicPosition(gesture.position, viewComp.m_Width, viewComp.m_Length);
        viewComp.m_LogicX = logicPos.x;
        viewComp.m_LogicY = logicPos.y;
    }
}
