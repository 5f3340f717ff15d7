/*
 * Scroller cell that shows one owned hero. It draws race, home and quality icons, a level and a
 * name tinted by quality, an HP percentage, the star count and a 3D UI model. SetData stores the
 * hero, draws the cell and subscribes to RefreshHeroTipEvent so the red point can update;
 * OnDestroy removes that listener. OnCellHide hides the model mask, and the next InitCell shows it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using zenrelin;

public class HeroCellView : EnhancedScrollerCellView,IHideEnhanceCell {

	private PHero m_hero;
	private Transform m_modelRoot;

	public void SetData (PHero cell_data)
	{
		m_hero = cell_data;
		InitCell ();
		TCoreSystem<EventSys>.Instance.RemoveListener<RefreshHeroTipEvent> (OnRefreshMenu);
		// Removing before adding keeps a single subscription when a recycled cell gets SetData
		// again.
		TCoreSystem<EventSys>.Instance.AddListener<RefreshHeroTipEvent> (OnRefreshMenu);
	}

	private void InitCell ()
	{
		ResHero resHero = m_hero.data.m_id_cfg;
		UIUtility.SetActive(transform, true);
		ResHeroHome resHome = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList> (m_hero.data.m_id_cfg.Home) as ResHeroHome;
		ResHeroRace resRace = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroRaceList> (m_hero.data.m_id_cfg.Race) as ResHeroRace;
		SetActive (Find ("model_mask"), true);
		LoadIcon (transform.Find ("race_icon/race_ico"), "Hero/RaceIcons/", resRace.Icon);
		LoadIcon (transform.Find ("home_ico"), "Hero/HomeBGIcons/", resHome.Icon);
		LoadIcon (transform.Find ("quality"), "Hero/HeroItemQuality/", "quality_" + HeroQuality.GetQualityAdv (m_hero.data.m_id_cfg.QualityID));
		SetLabel (transform.Find ("lv/Text"), UIUtility.AddQualityColor (TortaDorTools.LinkStr ("Lv.", m_hero.data.m_level), HeroQuality.GetQualityAdv (m_hero.data.m_id_cfg.QualityID)));
		SetLabel (transform.Find ("name"), UIUtility.AddQualityColor (m_hero.data.m_id_cfg.Name, HeroQuality.GetQualityAdv (m_hero.data.m_id_cfg.QualityID)));
		// The HP percent is truncated to an int: 750 of 1000 total Health gives "75%", and 999 of
		// 1000 gives "99%".
		SetLabel (transform.Find ("hp/num"), TortaDorTools.LinkStr (((int)((float)(m_hero.data.HP) / (float)(m_hero.data.m_hero_attr.m_total_value.Health) * 100)).ToString (), "%"));
		UIUtility.ShowChild (transform.Find ("star_lv"), m_hero.data.m_star_level);
		// The model root is looked up once and then cached.
		if (m_modelRoot == null) {
			m_modelRoot = transform.Find ("model_mask/model_root");
		}
		Hero_ext.LoadUIModel (m_hero.data, m_modelRoot);
		InitTip ();
	}

	private void OnRefreshMenu (RefreshHeroTipEvent evt)
	{
		InitTip ();
	}

	private void InitTip ()
	{
		SetActive (Find ("redpoint"), m_hero.data.HasTip ());
	}

	public void OnClick ()
	{
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose ();
		TCoreSystem<UISys>.Instance.OpenWindow ("hero/hero_info_ui_window", true, UILayer.Dynamic, m_hero);
	}

	public override void RefreshCellView ()
	{
		base.RefreshCellView ();
		// A refresh redraws the whole cell from the stored hero, including the model.
		InitCell ();
	}

	public override void OnRecycled ()
	{
		base.OnRecycled ();
	}

	private void OnDestroy ()
	{
		TCoreSystem<EventSys>.Instance.RemoveListener<RefreshHeroTipEvent> (OnRefreshMenu);
	}

	#region IHideEnhanceCell implementation
	public void OnCellHide ()
	{
		// Hiding a cell hides its model mask.
		SetActive (Find ("model_mask"), false);
	}
	#endregion
}
