using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EZFunLibs;
using MessageID;
using X.Common;
using MsgPacket;
using EZFun;
using ZhuXianLogic;
using zenrelin;

/// <summary>
/// Stays open across scene transitions, because the method below always answers false.
/// </summary>
public class DamagePopupPanel : BaseWindow, INeedCloseWhenSceneTransition
{
    #region INeedCloseWhenSceneTransition Support
    public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
    {
        return false;
    }
	#endregion
}
