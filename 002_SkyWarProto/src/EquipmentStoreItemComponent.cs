/*
 * Shows one equipment entry in the store grid. OnCreat caches the card's child widgets and hooks
 * the button. Render then fills them from a UserEquipment and the window's open parameters: it
 * shows a level warning, colours the name and level by quality, sets the icon and the quality
 * background, and packs the positive attributes into a fixed pool of rows. A click goes to the
 * base class OnSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class EquipmentStoreItemComponent : BaseSelectableCellView<UserEquipment> {
    
	Image icon ;
	Image iconGlow;
	Text nameLabel ;
	Text count;

    Text lvTxt;
    Text scoreTxt;

    GameObject levelTip;
    Image qualityBg;

    /// <summary>
    /// Caches widgets by fixed child paths, and Render reuses them, so this must run first. If a
    /// path passed to the two Find calls is missing from the prefab, Find returns null and the
    /// access that follows throws.
    /// </summary>
    protected override void OnCreat()
    {
		Transform t = this.transform ;
		icon = UIUtility.GetComponentFromChild<Image> (t,"card/icon");
        iconGlow = UIUtility.GetComponentFromChild<Image>(t, "card/icon_glow");
		nameLabel = UIUtility.GetComponentFromChild <Text>(t , "card/title/labels/name");
        lvTxt = UIUtility.GetComponentFromChild<Text>(t, "card/title/labels/lv/lvl");
        
		count = UIUtility.GetComponentFromChild <Text>(t , "card/quantity/label");
        scoreTxt = UIUtility.GetComponentFromChild<Text>(t, "card/level/label");


        levelTip = t.Find("card/enoughlevel").gameObject;

        qualityBg = t.Find("card/title/Image").GetComponent<Image>();




        Button btn = this.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);//choose
    }



    /// <summary>
    /// openParams is null outside picking mode, and then the level warning stays hidden.
    /// </summary>
    public void Render(UserEquipment userEquip , HandleEquipmentStoreWindow.OpenParams openParams  )
    {
        base.Render(userEquip);
        

        if (openParams != null)
        {
            // A HeroLevel of 0 or below means no limit. With HeroLevel 10, an item of level 15
            // shows the warning and an item of level 10 does not.
            if(openParams.HeroLevel > 0 && openParams.HeroLevel < userEquip.Equip.level)
            {
                levelTip.SetActive(true);
            }
            else
            {
                levelTip.SetActive(false);
            }
        }
        else
        {
            levelTip.SetActive(false);
        }

        nameLabel.text = UIUtility.AddQualityColor(userEquip.Equip.name, userEquip.Equip.qualityID);
        count.text = userEquip.AvailableCount.ToString();
        lvTxt.text = UIUtility.AddQualityColor("Lv."+userEquip.Equip.level, userEquip.Equip.qualityID);
        scoreTxt.text = userEquip.Equip.score.ToString();

        // The glow image reuses the icon sprite and is tinted in the quality colour, and so is its
        // Outline when one is present.
        Sprite sp = zenrelin.ResEquipment_ext.GetIconSprite(userEquip.Equip);
        icon.sprite = sp;
        iconGlow.sprite = sp;

        Color cc = zenrelin.ResEquipment_ext.GetQualityColor(userEquip.Equip);
        iconGlow.color = cc;
        Outline o = iconGlow.GetComponent<Outline>();
        if(o!=null)
        {
            o.effectColor = cc;
        }

        int qualtiy = zenrelin.ResEquipment_ext.GetQualityColorIndex(userEquip.Equip);
        // The quality index picks a candidate image under the card. For index 3 this reads
        // card/quality_bg_condidates/quality_bg_3 and copies its sprite onto the title background.
        string path = string.Format("card/quality_bg_condidates/quality_bg_{0}",qualtiy);
        Image image = UIUtility.GetComponentFromChild<Image>(transform,path );
        qualityBg.sprite = image.sprite;

        InitAttr(userEquip);
    }

    /// <summary>
    /// Attributes are tried in a fixed order, and only positive values take consecutive rows; the
    /// leftover rows are hidden afterwards. With Health 100, Attack 0 and Speed 5, row 0 shows
    /// Health, row 1 shows Speed and every later row is hidden.
    /// </summary>
    void InitAttr(UserEquipment equip)
    {
        Transform parent = transform.Find("card/attrList");

        int index = 0;
        InitAttrDetail(parent,equip.m_attr.Health,ref index , "Health" );
        InitAttrDetail(parent,equip.m_attr.Attack,ref index ,"Attack");
        InitAttrDetail(parent,equip.m_attr.SkillAttack,ref index, "SkillAttack");
        InitAttrDetail(parent,equip.m_attr.PhysicsDefense, ref index, "PhysicsDefense");
        InitAttrDetail(parent,equip.m_attr.SkillDefense, ref index, "SkillDefense");
        InitAttrDetail(parent,equip.m_attr.Critical, ref index, "Critical");
        InitAttrDetail(parent,equip.m_attr.Dodge, ref index, "Dodge");
        InitAttrDetail(parent,equip.m_attr.Speed,ref index, "Speed");

        Debug.Log("attr count:"+index);
        for (int i= index ;  i<parent.childCount; ++i)
        {
            parent.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The icon string is both the icon file name and the key for the text id. index advances only
    /// when a row is used.
    /// </summary>
    void InitAttrDetail(Transform root , int value , ref int index ,string icon )
    {
        if(value<=0)
        {
            return;
        }

        // Once the rows run out, any further positive attributes are not shown.
        if(index >= root.childCount)
        {
            return;
        }

        Transform child = root.GetChild(index);
        child.gameObject.SetActive(true);
        UIUtility.LoadIcon(child.Find("ico"), "Hero/AttrIcons/", icon);
        UIUtility.SetLabel(child.Find("attr"), TextData.GetText(UIUtility.GetAttrTextId(icon) , new string[]{value.ToString() } ));

        index += 1;
    }

    public void OnClick()
    {
        OnSelect();
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }
}
