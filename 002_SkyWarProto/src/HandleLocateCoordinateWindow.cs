/*
 * Lets the player type X and Y map coordinates and move the world view there. Labels and the close
 * button are set up once at creation, while the travel button and both input fields are looked up
 * on every open. Input that is rejected keeps the window open and shows a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HandleLocateCoordinateWindow : BaseWindow {

    InputField inputX;
    InputField inputY;

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();

        SetLabel("panel/bg/label", TextData.GetText(202027));
        SetLabel("panel/btn_Travel/Text", TextData.GetText(202029));
        SetLabel("panel/input", TextData.GetText(202028));

		RegistBtnAction ("panel/close", new UnityEngine.Events.UnityAction (OnClickClose));
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
		
	}

    public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
        RegistBtnAction(Find("panel/btn_Travel"), OnClickLocate);
        inputX = UIUtility.GetInputField(this.transform, "panel/zoubiao_x/InputField x");
        inputY = UIUtility.GetInputField(this.transform, "panel/zoubiao_y/InputField y");
	}
    public void OnClickLocate(Transform btnTr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        int x;
        int y;
        // Short-circuit order: the world system validates only after both fields parse as
        // integers, so an empty field or "12a" fails before reaching it.
        if (int.TryParse(inputX.text, out x) && int.TryParse(inputY.text, out y) && TCoreSystem<WorldSys>.Instance.ValidateCoordinate(x, y))
        {
            TCoreSystem<WorldSys>.Instance.LocateTo(new IntVector2(x, y));
            // The window closes only after a successful locate.
            TCoreSystem<UISys>.Instance.CloseWindow(this);

        }
        else
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202032));
        }
    }

}
