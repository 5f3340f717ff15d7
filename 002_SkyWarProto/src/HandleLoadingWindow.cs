/*
 * A loading window that plays a "Close" animation before a scene load and an "Open" animation
 * after it, then closes itself through UISys. Each coroutine yields once per frame until
 * OnMaskClosed or OnMaskOpened sets the state back to Normal, so those callbacks must fire or the
 * coroutines never end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HandleLoadingWindow : BaseWindow, INeedCloseWhenSceneTransition, IEnhancedSceneLoadProgressHandler
{
	enum AnimState
	{
		Normal,
		Closing,
		Opening,
	}

	public Animator anim;

	AnimState m_state;
	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
	}

    public IEnumerator PrepareLoadCoroutine()
    {
		anim.Play ("Close");
		m_state = AnimState.Closing;
		while(m_state == AnimState.Closing)
		{
			yield return null;
		}
	}

	public IEnumerator AfterLoadCoroutine()
	{
		anim.Play ("Open");
		m_state = AnimState.Opening;
		while(m_state == AnimState.Opening)
		{
			yield return null;
		}

		// The window is closed only after OnMaskOpened has ended the wait.
		TCoreSystem<UISys>.Instance.CloseWindow (this, WindowFlag.None);
	}

	public void OnLoadProgress(string loadingPhaseMsg, string error, float progress, bool isDone)
	{
	}

	public bool IsNeedCloseWhenSceneTransition (string fromScene, string toScene)
	{
		return false;
	}

	public void OnMaskClosed ()
	{
		m_state = AnimState.Normal;
	}

	public void OnMaskOpened ()
	{
		m_state = AnimState.Normal;
	}
}
