/*
 * Shows a text tip from the first open parameter and closes itself after delay; it closes on every
 * scene change and uses the shared except key for uniqueness.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HandleTipWindow : BaseWindow ,INeedCloseWhenSceneTransition , IUniqueWindow {
	public float delay = 2f;

	private int seq = 0;
	private Sequence m_animSequence;

	public CanvasGroup group;
	public Tween tween;
	public override void OnOpenWindow (params object[] theParams)
	{		
		base.OnOpenWindow (theParams);

		var text = theParams[0] as string;
		SetLabel("bg/title/Text" , text);

		// The pending close timer is removed first, so reopening restarts the countdown instead of
		// letting the old timer close the new tip.
		TimerSys.Instance.RemoveTimerEvt (seq);
		seq = TimerSys.Instance.AddTimerEventByLeftTime( delegate() {
										UISys.Instance.CloseWindow( this , true);
									} , delay);
	}

	#region INeedCloseWhenSceneTransition implementation

	public bool IsNeedCloseWhenSceneTransition (string fromScene, string toScene)
	{
		return true;
	}

	#endregion

	#region IUniqueWindow implementation

	public string GetUniqueWindowKey ()
	{
		return UniqueWindowMgr.EXCEPT_KEY;
	}

	#endregion
}
