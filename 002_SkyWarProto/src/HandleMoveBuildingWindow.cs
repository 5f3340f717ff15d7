/*
 * Confirm and cancel controls for a main land building that is being moved or edited. Ok publishes
 * ConfirmEditEvent with the editing object's building, and Cancel publishes CancelEditEvent with
 * the editing object. While the window is open it also cancels the edit in the same way whenever
 * an OpenWindowCancelBuildOrEditStateEvent arrives. In all three paths, if UISys has flagged that
 * the move began from the move button, the flag is cleared and the major interface and task guide
 * windows are reopened.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;

public class HandleMoveBuildingWindow : BaseWindow
{
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        TCoreSystem<EventSys>.Instance.AddListener<OpenWindowCancelBuildOrEditStateEvent>(OnClickWindowCancelBuildOrEditStateEvent);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<OpenWindowCancelBuildOrEditStateEvent>(OnClickWindowCancelBuildOrEditStateEvent);
    }

    public void OnClickOk()
    {
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BUILDING_BACK, 1.0f);

        ConfirmEditEvent evt = GameEvents.Get<ConfirmEditEvent>();
        // Needs MainLandSys to have a current editing object when Ok is clicked.
        evt.Building = TCoreSystem<MainLandSys>.Instance.Context.EditingObject.Building;
        TCoreSystem<EventSys>.Instance.Publish(evt);
        // Only a move started from the move button restores the HUD windows, and clearing the flag
        // first keeps a later path from reopening them again.
        if (TCoreSystem<UISys>.Instance.m_isClickBldMoveBtn)
        {
            TCoreSystem<UISys>.Instance.SetClickBldMoveBtnState(false);
            TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/major_interface_window", true, UILayer.Background);
            TCoreSystem<UISys>.Instance.OpenWindow("Task/Task_guide_window", true, UILayer.Dynamic);
        }
    }

    public void OnClickCancel()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        CancelEditEvent evt = GameEvents.Get<CancelEditEvent>();
        evt.EditingObject = TCoreSystem<MainLandSys>.Instance.Context.EditingObject;
        TCoreSystem<EventSys>.Instance.Publish(evt);
        if (TCoreSystem<UISys>.Instance.m_isClickBldMoveBtn)
        {
            TCoreSystem<UISys>.Instance.SetClickBldMoveBtnState(false);
            TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/major_interface_window", true, UILayer.Background);
            TCoreSystem<UISys>.Instance.OpenWindow("Task/Task_guide_window", true, UILayer.Dynamic);
        }
    }

    /// <summary>
    /// Subscribed only between OnOpenWindow and OnCloseWindow, so other windows cancel an edit only
    /// while this bar is open.
    /// </summary>
    private void OnClickWindowCancelBuildOrEditStateEvent(OpenWindowCancelBuildOrEditStateEvent evt)
    {
        CancelEditEvent cancelEvt = GameEvents.Get<CancelEditEvent>();
        cancelEvt.EditingObject = TCoreSystem<MainLandSys>.Instance.Context.EditingObject;
        TCoreSystem<EventSys>.Instance.Publish(cancelEvt);
        if (TCoreSystem<UISys>.Instance.m_isClickBldMoveBtn)
        {
            TCoreSystem<UISys>.Instance.SetClickBldMoveBtnState(false);
            TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/major_interface_window", true, UILayer.Background);
            TCoreSystem<UISys>.Instance.OpenWindow("Task/Task_guide_window", true, UILayer.Dynamic);
        }
    }
}
