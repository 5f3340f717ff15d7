/*
 * Display helpers for equipment. They derive a config id from ID, build an icon path from type and
 * icon, pick quality text by offsetting a text id, and map quality to a color through an index
 * table.
 */
using UnityEngine;

namespace zenrelin
{
	public static class ResEquipment_ext
	{
		/// <summary>
		/// Colors indexed by the result of GetQualityColorIndex.
		/// </summary>
		private static Color[] QUALITY_COLORS =
		{
			new Color(0.603921533f, 0.7490196f, 0.7450981f, 1), // 墨绿
				Color.green, // 绿
				new Color(0, 149f/255, 1, 1), // 蓝
				new Color(133f/255, 41f/255, 1, 1), // 紫 
				new Color(1, 132f/255, 0), // 橙
				new Color(1, 52f/255, 29f/255), // 红
				new Color(1, 52f/255, 29f/255), // 红
				new Color(1, 52f/255, 29f/255), // 红
				new Color(1, 52f/255, 29f/255), // 红
		};
		
		/// <summary>
		/// Entry qualityID - 1 gives the color index, so only qualities 1 to 6 have entries.
		/// </summary>
		private static int[] QUALITY_2_COLOR_INDEX =
		{
			0,  // 1
			1,  // 2
			2,  // 3
			3,  // 4
			4,  // 5
			5,  // 6
		};
		
		public static  int GetConfigID(this ResEquipment equip)
		{
			// Integer division drops the last two digits; for example, 30512 gives 305.
			return equip.ID / 100;
		}
		
		public static Sprite GetIconSprite(this ResEquipment equip)
		{
			return GameUtils.LoadUISprite("EquipmentIcons/" + equip.GetIconRelativePath());
		}
		
		public static string GetIconRelativePath(this ResEquipment equip)
		{
			// For example, type 2 with icon "sword" gives "weapon_2/sword", which GetIconSprite
			// loads under "EquipmentIcons/".
			return "weapon_" + equip.type + "/" + equip.icon;
		}
		
		public static string GetQualityText(this ResEquipment equip)
		{
			int quality = equip.qualityID;
			if (quality < 1 || quality > 10)
			{
				Debug.LogError("invalid quality:" + quality);
				return "[invalid quality]";
			}
			// Qualities 1 to 10 map to text ids 201110 to 201119.
			return TextData.GetText(201109 + quality);
		}
		
		public static int GetQualityColorIndex(this ResEquipment equip)
		{
			int quality = equip.qualityID;
			// Accepts only 1 to 6, a narrower range than GetQualityText's 1 to 10. Any other value
			// is logged and falls back to index 0, the first color.
			if (quality < 1 || quality > 6)
			{
				Debug.LogError("invalid quality:" + quality);
				return 0;
			}
			return QUALITY_2_COLOR_INDEX[quality - 1];
		}
		
		public static Color GetQualityColor(this ResEquipment equip)
		{
			int index = equip.GetQualityColorIndex();
			// For example, quality 4 gives index 3, the fourth color in QUALITY_COLORS.
			return QUALITY_COLORS[index];
		}
	}
}
