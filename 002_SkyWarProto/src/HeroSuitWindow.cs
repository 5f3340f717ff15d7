/*
 * Popup showing the equipment suit bonus for the quality id passed as the first open parameter. If
 * the suit table has a row, it shows that row's description and bonus percent. Otherwise it shows
 * the "notget" panel. Clicking close_bg closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using zenrelin;

public class HeroSuitWindow : BaseWindow {
	private int m_quality;

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator (Find ("panel"), UIAniType.Common);
	}

	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
		// Without parameters the detail is not drawn, and the panels keep their previous state.
		if (InitWindowData (theParams)) {
			InitWindowDetail ();
		}
	}

	private bool InitWindowData (params object[] theParams)
	{
		if (theParams == null || theParams.Length <= 0) {
			return false;
		}
		m_quality = (int)theParams [0];
		return true;
	}

	private void InitWindowDetail ()
	{
		ResEquipSuit suit = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSuitList> (m_quality) as ResEquipSuit;
		if(suit != null)
		{
			SetActive(Find("panel/current"), true);
			SetActive(Find("panel/notget"), false);
			SetLabel(Find("panel/current/title"), suit.Describe);
			// Properties is read as tenths of a percent of the total, so the bonus is that minus
			// 100: 1150 gives 115 - 100 = 15, shown as "15%".
			SetLabel(Find("panel/current/jiacheng"), TextData.GetText(202803, (suit.Properties * 0.1f - 100) + "%"));
		}
		else
		{
			SetActive(Find("panel/current"), false);
			SetActive(Find("panel/notget"), true);
		}
	}

	private static Dictionary<string,int> s_pointerClickEvents = new Dictionary<string,int> (1){
		{"close_bg",0}
	};
	public override void OnPointerClick (PointerEventData eventData, GameObject sender, object data)
	{
		base.OnPointerClick (eventData, sender, data);
		string name = sender.name;
		int point;
		if(name != null && s_pointerClickEvents.TryGetValue(name, out point))
		{
			switch (point) {
			case 0:
				TCoreSystem<UISys>.Instance.CloseWindow(this);
				break;
			}
		}
	}
}
