/*
 * Shows a message window whose text is the string passed as the first open parameter.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleMsgWindow : BaseWindow
{
    public Text msgTxt;

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        var txt= GetParams<string>(theParams, 0);

        msgTxt.text = txt;
    }
}
