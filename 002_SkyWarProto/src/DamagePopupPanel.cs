/*
 * Declares a window that reports it never needs closing on scene transitions and adds nothing else
 * to its base window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EZFun;
using zenrelin;

public class DamagePopupPanel : BaseWindow, INeedCloseWhenSceneTransition
{
    #region INeedCloseWhenSceneTransition Support
    public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
    {
        return false;
    }
	#endregion
}
