/*
 * Confirm dialog with no state of its own: it shows a message and an optional title, and reads and
 * clears the static callbacks and close option on HandleConfirmWindow. Callers therefore set those
 * fields on HandleConfirmWindow before opening this window. Close and cancel both run the cancel
 * callback, then reset the fields and close.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandleSimpleConfirmWindow : BaseWindow
{
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // The first parameter is required; no confirm button position is taken, so the buttons
        // keep their prefab layout.
        SetLabel(Find("panel/Text"), theParams[0].ToString());
        if (theParams.Length > 1)
        {
            SetLabel(Find("panel/title/Text"), theParams[1].ToString());
        }
        else
        {
            SetLabel(Find("panel/title/Text"), "CONFIRM");
        }
    }

    private void ClearCallBack()
    {
        HandleConfirmWindow.isCloseAfterClickConfirm = true;
        HandleConfirmWindow.m_confirm_callback = null;
        HandleConfirmWindow.m_cancel_callback = null;
    }

    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        string senderType = sender.name;
        switch (sender.name)
        {
            case "close_bg":
            case "close_btn":
                OnClickClose();
                break;
            case "confirm":
                OnClickConfirm();
                break;
            case "cancel":
                OnClickCancel();
                break;
        }

        // Only confirm plays the regular click sound; every other sender plays the window-close
        // sound, as in HandleConfirmWindow.
        if (sender.name == "confirm")
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        }
        else
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        }
    }

    public override void OnClickClose()
    {
        if (HandleConfirmWindow.m_cancel_callback != null)
        {
            HandleConfirmWindow.m_cancel_callback();
        }
        ClearCallBack();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    public void OnClickConfirm()
    {
        // Unlike HandleConfirmWindow, the window is closed before the confirm callback runs.
        if (HandleConfirmWindow.isCloseAfterClickConfirm)
        {
            TCoreSystem<UISys>.Instance.CloseWindow(this);
        }
        if (HandleConfirmWindow.m_confirm_callback != null)
        {
            HandleConfirmWindow.m_confirm_callback();
        }
        // The reset comes after the callback, so any static values the callback sets are cleared
        // here.
        ClearCallBack();
    }

    public void OnClickCancel()
    {
        if (HandleConfirmWindow.m_cancel_callback != null)
        {
            HandleConfirmWindow.m_cancel_callback();
        }
        ClearCallBack();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }
}
