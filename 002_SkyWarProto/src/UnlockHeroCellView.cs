/*
 * Scroller cell for a hero given by config id; it shows the hero icon, and a click opens the hero
 * info window with a demo hero that HeroSys builds from that id.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using zenrelin;

public class UnlockHeroCellView : EnhancedScrollerCellView {

	private int m_hero_cfg_id;

	public void SetData (int hero_id)
	{
		m_hero_cfg_id = hero_id;
		InitCell ();
	}
	
	private void InitCell ()
	{
		UIUtility.SetActive(transform, true);
		ResHero heroRes = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList> (m_hero_cfg_id) as ResHero;
		UIUtility.LoadIcon (transform.Find ("Icon"), "Hero/HeroIcons/", heroRes.Icon);
	}
	
	public void OnClick()
	{
		TCoreSystem<UISys>.Instance.OpenWindow ("hero/hero_info_ui_window", true, UILayer.Dynamic, HeroSys.Instance.GetHeroDemoByCfgID (m_hero_cfg_id));
	}
}
