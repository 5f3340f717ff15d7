/*
 * Popup that lists recruitable good ids in a scrolling grid. On creation, the EnhancedScroller's
 * delegate is set to the RecruitPreviewScrollviewCtl on the same object. Each opening takes a
 * List<int> from the first parameter and hands it to that controller, which reloads the rows.
 * Clicking the background closes the window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class HandleRecruitPreviewWindow : BaseWindow
{
	/// <summary>
	/// Ids from the first open parameter; a later opening without parameters keeps the previous
	/// list.
	/// </summary>
	private List<int> m_good_ids;
	private EnhancedUI.EnhancedScroller.EnhancedScroller m_scroller;

	#region OVERRIDE
	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
		InitWindowData (theParams);
		InitWindowdetail ();
	}

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		CreateScrollView ();
		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator (Find ("panel"), UIAniType.Common);
	}

	public override void OnDestroyWindow ()
	{
		base.OnDestroyWindow ();
		DestroyScrollView ();
	}

	private void InitWindowData(params object[] theParams)
	{
		if (theParams != null && theParams.Length > 0) {
			// The first parameter must be a List<int>; the cast fails for any other type.
			m_good_ids = (List<int>)theParams [0];
		}
	}

	private void InitWindowdetail()
	{
		if (m_good_ids == null) {
			// With no ids, the scroller keeps whatever it showed before.
			Debug.LogError ("HanldeHeroFightWindow get null data!!!");
			return;
		}
		InitScrollView ();
	}

	private void InitScrollView ()
	{
		RecruitPreviewScrollviewCtl scrollviewCtl = Find ("panel/Scroller").GetComponent<RecruitPreviewScrollviewCtl> ();
		if (scrollviewCtl != null) {
			scrollviewCtl.LoadData (m_good_ids);
		}
	}

	#endregion

	#region INTERACTIVE
	private static Dictionary<string,int> s_pointerClickEvents = new Dictionary<string,int> (1){
		{"close_bg",0}
	};
	public override void OnPointerClick (PointerEventData eventData, GameObject sender, object data)
	{
		base.OnPointerClick (eventData, sender, data);
		string name = sender.name;
		string name_calc = name;
		int point;
		// Only "close_bg" has an action.
		if (name_calc != null && s_pointerClickEvents.TryGetValue (name_calc, out point)) {
			switch (point) {
			case 0:
				OnClickClose ();
				break;
			}
		}
		
		//播音效
		if (name != "close_bg")
			TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
	}
	#endregion

	#region EVENTS
	private void CreateScrollView ()
	{
		Transform scrollview = Find ("panel/Scroller");
		m_scroller = scrollview.GetComponent<EnhancedUI.EnhancedScroller.EnhancedScroller> ();
		// The delegate is set at creation so the scroller has its data source before LoadData
		// reloads it.
		m_scroller.Delegate = scrollview.GetComponent<RecruitPreviewScrollviewCtl> ();
	}

	private void DestroyScrollView ()
	{
		m_scroller = null;
	}

	#endregion
}
