/*
 * A window type whose opening behaviour is exactly that of BaseWindow.
 */
using UnityEngine;
using DG.Tweening;

public class DemoDragWindow : BaseWindow
{
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
    }
}
