/*
 * Generic confirm dialog whose callbacks and close option are static fields that the caller sets
 * before opening it. OnOpenWindow takes the message, an optional title, and an optional confirm
 * button position; passing a position also hides the cancel button. Each button path runs its
 * callback and then resets all three static fields, so every opening needs them set again.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class HandleConfirmWindow : BaseWindow
{
	/// <summary>
	/// These static fields are shared with HandleSimpleConfirmWindow, which reads and clears the
	/// same fields.
	/// </summary>
	public static Action m_confirm_callback;
	public static Action m_cancel_callback;
    private readonly Vector3 m_corfirmOriginPos = new Vector3(100, -74, 0); 
	/// <summary>
	/// When false, confirm runs its callback but leaves the dialog open; the flag is reset to true
	/// after every click.
	/// </summary>
	public static bool isCloseAfterClickConfirm = true;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }
    public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);

		SetLabel(Find("panel/Text"), theParams[0].ToString());

		if (theParams.Length > 1)
        {
            SetLabel(Find("panel/title/Text"), theParams[1].ToString());
        }
        else
        {
            SetLabel(Find("panel/title/Text"), "CONFIRM");
        }

        // A third parameter is cast directly to Vector3; passing one gives a confirm-only dialog
        // with the button at that position.
        if (theParams.Length > 2)
        {
            SetActive(Find("panel/cancel"), false);
            Find("panel/confirm").localPosition = (Vector3)theParams[2];
        }
        else
        {
            SetActive(Find("panel/cancel"), true);
            Find("panel/confirm").localPosition = m_corfirmOriginPos;
        }
    }

    private void ClearCallBack()
    {
        m_confirm_callback = null;
        m_cancel_callback = null;
        isCloseAfterClickConfirm = true;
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

		// Confirm plays the regular click sound; every other sender, including names outside the
		// switch, plays the window-close sound.
		if(sender.name == "confirm")
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        }
        else
        {
			TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		}
    }

    /// <summary>
    /// Closing through the background or the close button counts as a cancel.
    /// </summary>
    public override void OnClickClose()
    {
        if (m_cancel_callback != null)
        {
            m_cancel_callback();
        }
        ClearCallBack();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    public void OnClickConfirm()
    {
        if (m_confirm_callback != null)
        {
            m_confirm_callback();
        }
		// The confirm callback runs while the window is still open, and the fields are reset only
		// after the close decision.
		if(isCloseAfterClickConfirm)
        {
			TCoreSystem<UISys>.Instance.CloseWindow(this);
        }
		ClearCallBack();
	}

	public void OnClickCancel()
	{
        if (m_cancel_callback != null)
        {
            m_cancel_callback();
        }
        ClearCallBack();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }
}
