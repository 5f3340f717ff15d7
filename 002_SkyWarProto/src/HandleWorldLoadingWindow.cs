/*
 * Loading window with no behaviour beyond BaseWindow's own create and open handling.
 */
using UnityEngine;
public class HandleWorldLoadingWindow : BaseWindow
{
    public HandleWorldLoadingWindow()
    {
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
    }
}
