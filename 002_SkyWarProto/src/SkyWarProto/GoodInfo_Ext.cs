/*
 * Turns a GoodInfo into a typed reward. GetGoodType sorts it by the range of iCfgID. GetResItem,
 * GetUserEquip and GetHero each build their object only when the type matches. GetGoods puts the
 * matching one together with the count.
 */
using zenrelin;
using UnityEngine;

namespace SkyWarProto
{
	public static class GoodInfo_Ext
	{
		public enum GoodType
		{
			Unknown = 0,
			Hero,
			Item,
			Equipment,
			Count
		}
		
		public static ResItem GetResItem(this GoodInfo info)
		{
			if (info.GetGoodType() != GoodType.Item) return null;
			var res = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>((int)info.iCfgID) as ResItem;
			return res;
		}
		
		public static UserEquipment GetUserEquip(this GoodInfo info)
		{
			if (info.GetGoodType() != GoodType.Equipment) return null;
			var equip = TCoreSystem<EquipmentSys>.Instance.CreateEquip();
			// A new equipment object from EquipmentSys is returned only if InitWithData accepts
			// this info; otherwise the result is null.
			if(equip.InitWithData(info)) return equip;
			return null;
		}
		
		public static Hero GetHero(this GoodInfo info)
		{
			if (info.GetGoodType() != GoodType.Hero) return null;
			var hero = new Hero(info.iCfgID);
			// The hero is built from the config id, and its instance uid is then copied from
			// iUidGood.
			hero.m_uid = (int)info.iUidGood;
			return hero;
		}
		
		/// <summary>
		/// The ranges are checked in order: 150 is a Hero, 5000 is an Item and 123456 is Equipment.
		/// 9999999 or more is logged and returned as Unknown.
		/// </summary>
		public static GoodType GetGoodType(this GoodInfo info)
		{
			int c = (int)info.iCfgID;
			if (c < 999) return GoodType.Hero;
			if (c < 99999) return GoodType.Item;
			if (c < 9999999) return GoodType.Equipment;
			Debug.LogError("unknown GoodType");
			return GoodType.Unknown;
		}
		
		public static Goods GetGoods(this GoodInfo info)
		{
			Goods goods = new Goods();
			GoodType gType = info.GetGoodType();
			switch (gType)
			{
			case GoodType.Item:	goods.Item = info.GetResItem(); break;
			case GoodType.Equipment: goods.Equip = info.GetUserEquip(); break;
			case GoodType.Hero: goods.Hero = info.GetHero(); break;
			// An Unknown type logs and returns null instead of goods. A known type whose lookup
			// fails still returns goods, with that member null.
			default: 
				Debug.LogError("invalid goodtype");
				return null;
			}
			goods.Count = (int)info.iCount;
			return goods;
		}
	}
}
