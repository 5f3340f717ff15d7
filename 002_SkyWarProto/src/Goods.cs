/*
 * Wraps one reward or inventory entry: a hero, an equipment piece or a table item, plus a count,
 * behind the IDisplayableItem getters. The id constructor picks the kind from the numeric range of
 * the id and fills exactly one of Hero, Equip or Item. The getters check those fields in the fixed
 * order Item, Equip, Hero and use the first one that is set. A failed table lookup is logged but
 * the object is still built, so the getters fall through to their defaults.
 */
using UnityEngine;
using zenrelin;

public class Goods : IDisplayableItem {
    public enum ResourceType {
        Coin = 10000,
        Oil = 10001,
        Iron = 10002,
        Crystals = 10003,
        Diamonds = 10020,
        RoleExp = 10029,
    }

    /// <summary>
    /// At most one of Hero, Equip and Item is set by the constructors; the others stay null.
    /// </summary>
    public Hero Hero;
    public UserEquipment Equip;
    public ResItem Item;

    public int Count;

    public Goods() {}
    public Goods(ResItem resItem, int count) {
        this.Item = resItem;
        this.Count = count;
    }

    /// <summary>
    /// 通过id从ResItemList或者HeroList或者EquipmentList中查找配置，如果都没找到，报错
    /// </summary>
    public Goods(int id, int count) {
        // Ids below 10000 are heroes, 10000 to 99999 are items, and 100000 and up are equipment;
        // for example 10001 goes to InitByItem and 100500 goes to InitByEquip.
        if(id < 10000) {    //英雄
            InitByHero(id, count);
        } else if(id < 100000) {  //物品
            InitByItem(id, count);
        } else {    //装备
            InitByEquip(id, count);
        }
    }

    private void InitByItem(int id, int count)
    {
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(id) as ResItem;
        // On a miss Item stays null and Count is still stored, so the Goods has no source at all
        // and GetQuality falls back to 1.
        if (item == null)
        {
            Debug.LogError("[ERROR]Item.xls doesn't have id " + id);
        }
        this.Item = item;
        this.Count = count;
    }

    private void InitByHero(int id, int count)
    {
        Hero h = new Hero(id);
        // A Hero is always created; a missing config only shows as a null m_id_cfg, which the
        // getters test before using it.
        if(h.m_id_cfg == null) {
            Debug.LogError("[ERROR]Hero.xls doesn't have id " + id);
        }
        this.Hero = h;
        this.Count = count;
    }

    private void InitByEquip(int id, int count)
    {
        ResEquipment equip = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipmentList>(id) as ResEquipment;
        if (equip == null)
        {
            Debug.LogError("[ERROR]Equipment.xls doesn't have id " + id);
        }
        // The UserEquipment wrapper is created even when the lookup fails, leaving Equip set with
        // a null Equip.Equip.
        UserEquipment user_equip = new UserEquipment();
        user_equip.Count = count;
        user_equip.Equip = equip;
        this.Equip = user_equip;
        this.Count = count;
    }

    public static Goods FromResItemId(int itemId, int count)
    {
        // Unlike the id constructor, this neither range-checks the id nor logs a miss; Item may be
        // null.
        var resItem = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem;
        return new Goods(resItem, count);
    }

    public Sprite GetIcon()
    {
        string path = null;
        // The folder prefix depends on the source kind; if none applies, path stays null and is
        // passed to LoadUISprite as is.
        if (Item != null)
        {
            path = "ResourceItem/" + Item.icon;
        }
        else if(Equip != null && Equip.Equip != null) {
            path = "EquipmentIcons/" + Equip.Equip.GetIconRelativePath();
        }
        else if(Hero != null && Hero.m_id_cfg != null) {
            path = "Hero/HeroIcons/" + Hero.m_id_cfg.Icon;
        }

        Sprite icon = GameUtils.LoadUISprite(path);

        return icon;
    }

    public int GetCount()
    {
        return Count;
    }

    public int GetQuality()
    {
        if(Item != null) {
            return Item.qualityID;
        } else if(Equip != null && Equip.Equip != null) {
            return Equip.Equip.qualityID;
        } else if(Hero != null && Hero.m_id_cfg != null) {
            return Hero.m_id_cfg.QualityID;
        }

        return 1; //都没有的时候，在暂时返回1
    }

    public string GetName()
    {
        if(Item != null) {
            return Item.name;
        } else if(Equip != null && Equip.Equip != null) {
            // Like GetQuality, this null-checks Equip.Equip and Hero.m_id_cfg, so a
            // failed lookup falls through to null.
            return Equip.Equip.name;
        } else if(Hero != null && Hero.m_id_cfg != null) {
            return Hero.m_id_cfg.Name;
        }
        return null;
    }

    public string GetDes()
    {
        if(Item != null) {
            // An Equip with or without a config yields an empty string here rather than null.
            return Item.describe;
        } else if(Equip != null) {
            return string.Empty;
        } else if(Hero != null && Hero.m_id_cfg != null) {
            return Hero.m_id_cfg.History;
        }
        return null;
    }

    public bool IsCoin
    {
        get
        {
            // Each flag compares the item's table ID with a ResourceType value and is false for
            // heroes and equipment.
            if (Item == null)
            {
                return false;
            }
            return ((int)Goods.ResourceType.Coin == Item.ID);
        }
    }

    public bool IsDiamond
    {
        get
        {
            if (Item == null)
            {
                return false;
            }
            return ((int)Goods.ResourceType.Diamonds == Item.ID);
        }
    }

    public bool IsRoleExp
    {
        get
        {
            if (Item == null)
            {
                return false;
            }
            return ((int)Goods.ResourceType.RoleExp == Item.ID);
        }
    }

	//已知的可掠夺资源包括铜油铁三种资源+水晶资源
	public bool CanBePillaged
	{
		get
		{
			if (Item == null)
			{
				return false;
			}
			// The check passes for IDs up to 10003, so 10000 to 10003 (Coin, Oil, Iron, Crystals)
			// qualify and Diamonds at 10020 does not.
			if ( Item.ID <= (int)Goods.ResourceType.Crystals )
			{
				return true;
			}
			return false;
		}
	}
}
