/*
 * Shows one hero in a battle: InitData stores the snapshot and redraws, hiding the details when it
 * is null, otherwise loading the icon from the hero table and filling the current and recoverable
 * health bars.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;

public class HeroIconComponent:BaseUI {
    private BatHeroSnapshoot m_hero;

    public HeroIconComponent() {}

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitData(BatHeroSnapshoot hero) {
        m_hero = hero;
        InitUIDetail();
    }

    private void InitUIDetail() {
        if(m_hero == null) {
            SetActive(Find("hero_detail"), false);
        } else {
            SetActive(Find("hero_detail"), true);
            ResHero _hero_res = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(m_hero.icfgID) as ResHero;
            LoadIcon(Find("hero_detail/ico"), "Hero/HeroIcons/", _hero_res.Icon);
            // Both bars are fractions of iMaxHP, so 400 of 800 fills half.
            SetFilled(Find("hero_detail/blood/blood_reduce"), (float)(m_hero.iCurHP)/(float)(m_hero.iMaxHP));
            SetFilled(Find("hero_detail/blood/blood_recover"), (float)(m_hero.iMaxRecoverHp)/(float)(m_hero.iMaxHP));
            // Zero or fewer hit points shows the die mark and grays the icon.
            if(m_hero.iCurHP <= 0) {
                SetActive(Find("die"), true);
                UIUtility.SetImageGray(Find("hero_detail/ico"), true);
            } else {
                SetActive(Find("die"), false);
                UIUtility.SetImageGray(Find("hero_detail/ico"), false);
            }
        }
    }
}
