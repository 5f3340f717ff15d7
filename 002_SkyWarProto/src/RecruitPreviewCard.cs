/*
 * One card in the recruit preview grid. It shows either a hero or a piece of equipment depending
 * on the numeric range of the good id. SetData stores the id and redraws. InitDetail toggles the
 * hero and equip children and fills the visible one from the hero or equipment table.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class RecruitPreviewCard : BaseUI {
	/// <summary>
	/// Stays -1 until SetData is called.
	/// </summary>
	private int m_good_id = -1;

	public virtual void SetData(int good_id)
	{
		m_good_id = good_id;
		InitDetail ();
	}

	private void InitDetail ()
	{
		// Both ranges are exclusive: 2 to 998 is a hero and 100001 to 9999998 is equipment. An id
		// such as 1 or 999 only logs an error and leaves both children as they were.
		if (1 < m_good_id && m_good_id < 999) {
			SetActive (Find ("hero"), true);
			SetActive (Find ("equip"), false);
			InitHero ();
		} else if (100000 < m_good_id && m_good_id < 9999999) {
			SetActive (Find ("hero"), false);
			SetActive (Find ("equip"), true);
			InitEquip ();
		} else {
			Debug.LogError ("[ERROR] wrong id " + m_good_id + "; Only support hero&equip!!!");
		}
	}

	private void InitHero ()
	{
		ResHero hero = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList> (m_good_id) as ResHero;
		// A missing table row leaves the card showing its previous content.
		if (hero == null) {
			return;
		}
		ResHeroHome home = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList> (hero.Home) as ResHeroHome;
		ResHeroRace race = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroRaceList> (hero.Race) as ResHeroRace;
		if (hero == null || home == null || race == null) {
			return;
		}
		Transform heroTrans = Find ("hero");
		LoadIcon (heroTrans.Find ("racial/ico"), "Hero/RaceIcons/", race.Icon);
		LoadIcon (heroTrans.Find ("home/ico"), "Hero/HomeIcons/", home.Icon);
		LoadIcon (heroTrans.Find ("quality"), "Hero/HeroQuality/", "quality_" + HeroQuality.GetQualityAdv (hero.QualityID));
		LoadIcon (heroTrans.Find ("icon"), "Hero/HeroIcons/", hero.Icon);
		SetLabel (heroTrans.Find ("name"), hero.Name);
	}

	private void InitEquip ()
	{
		ResEquipment equip = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipmentList> (m_good_id) as ResEquipment;
		if (equip == null) {
			return;
		}
		Transform equipTrans = Find ("equip");
		SetLabel (equipTrans.Find ("lv/Text"), TextData.GetText (202508, equip.level.ToString ()));
		SetLabel (equipTrans.Find ("zdl"), equip.score.ToString ());
		LoadIcon (equipTrans.Find ("quality"), "Hero/HeroQuality/", "quality_" + (HeroQuality.GetQualityAdv (equip.qualityID)));
		LoadIcon (equipTrans.Find ("icon"), "EquipmentIcons/", equip.GetIconRelativePath ());
		// The glow image is loaded with the same icon and then tinted with the quality color on
		// both its Image and its Outline.
		Transform equipIco = equipTrans.Find ("ico_glow");
		LoadIcon (equipTrans.Find ("ico_glow"), "EquipmentIcons/", equip.GetIconRelativePath ());
		Color qualityColor = equip.GetQualityColor ();
		equipIco.GetComponent<Image> ().color = qualityColor;
		equipIco.GetComponent<Outline> ().effectColor = qualityColor;
		SetLabel (equipTrans.Find ("name"), equip.name);
	}
}
