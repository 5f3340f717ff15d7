/*
 * HUD panel window that stays open across every scene transition.
 */
using UnityEngine;

public class HandleHUDPanelWindow : BaseWindow, INeedCloseWhenSceneTransition
{
    public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
    {
        return false;
    }
}
