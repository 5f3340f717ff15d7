/*
 * Shows the effect objects tied to one building state and hides all the others. SetCurrentState
 * first deactivates all five arrays, then activates only the array that matches the given state,
 * so at most one group is visible afterwards. Any state outside the five cases leaves every group
 * hidden. The context menu entries go through the same path, for previewing in the editor.
 */
using UnityEngine;

public class FxChangesWhenStateTranslate : MonoBehaviour 
{
    public GameObject[] fxObjsInIdleState;
    public GameObject[] fxObjsInUpgradingState;
    public GameObject[] fxObjsInWorkingState_Start;
    public GameObject[] fxObjsInWorkingState;
    public GameObject[] fxObjsInWorkingState_Finish;
    public void SetCurrentState(BuildingState state)
    {
        // Everything is switched off before the switch runs. An object listed both in the chosen
        // array and in another one still ends up active, because activation comes last.
        SetObjsActive(fxObjsInIdleState, false);
        SetObjsActive(fxObjsInUpgradingState, false);
        SetObjsActive(fxObjsInWorkingState, false);
        SetObjsActive(fxObjsInWorkingState_Start, false);
        SetObjsActive(fxObjsInWorkingState_Finish, false);

        switch (state)
        {
            case BuildingState.Idle:
                SetObjsActive(fxObjsInIdleState, true);
                break;
            case BuildingState.Upgrading:
                SetObjsActive(fxObjsInUpgradingState, true);
                break;
            case BuildingState.Working:
                SetObjsActive(fxObjsInWorkingState, true);
                break;
            case BuildingState.Working_Start:
                SetObjsActive(fxObjsInWorkingState_Start, true);
                break;
            case BuildingState.Working_Finish:
                SetObjsActive(fxObjsInWorkingState_Finish, true);
                break;
        }
    }

    private void SetObjsActive(GameObject[] objsArr, bool isActive)
    {
        // Null or empty arrays are skipped silently. A null slot inside an array only logs a
        // warning, and the loop carries on with the remaining objects.
        if (objsArr == null || objsArr.Length == 0)
        {
            return;
        }

        for (int i = 0; i < objsArr.Length; i++)
        {
            GameObject theObj = objsArr[i];
            if (theObj != null)
            {
                theObj.SetActive(isActive);
            }
            else
            {
                Debug.LogWarning("state fx obj is null, please check");
            }
        }
    }

    [ContextMenu("Preview IdleState")]
    public void SetToIdleState()
    { SetCurrentState(BuildingState.Idle); }
    [ContextMenu("Preview WorkingState")]
    public void SetToWorkingState()
    { SetCurrentState(BuildingState.Working); }
    [ContextMenu("Preview UpgradingState")]
    public void SetToUpgradingState()
    { SetCurrentState(BuildingState.Upgrading); }
}
