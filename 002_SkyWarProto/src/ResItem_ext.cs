/*
 * Display helpers for items. GetIconSprite loads an item's icon and falls back to a default
 * sprite, and GetColorName wraps the item name in text chosen by its quality.
 */
using zenrelin;

using UnityEngine;

public static class ResItem_ext
{
	public static Sprite GetIconSprite(this ResItem item)
	{
		// A null item gives a null sprite before any loading is tried.
		if (item == null)
			return null;
		
		var icon = item.icon;
		var sprite = GameUtils.LoadUISprite("ResourceItem/" + icon);
		// A failed load is logged, then a fixed default sprite under the same folder is loaded in
		// its place.
		if (sprite == null) 
		{
			Debug.LogError("load icon failed, use default:icon_resource_1, icon:" + icon + ", name:" + item.name);
			sprite = GameUtils.LoadUISprite("ResourceItem/ico_resource_1");
		}
		
		return sprite;
	}

	public static string GetColorName(this ResItem item)
	{
		// qualityID 1 to 6 selects text ids 202813 to 202818, with the name as the argument; for
		// example, 3 uses 202815. Any other value, such as 0 or 7, returns the bare name.
		switch(item.qualityID)
		{
		case 1:
			return TextData.GetText(202813, item.name); // color_bai
		case 2:
			return TextData.GetText(202814, item.name); // color_lv
		case 3:
			return TextData.GetText(202815, item.name); // color_lan
		case 4:
			return TextData.GetText(202816, item.name); // color_zi
		case 5:
			return TextData.GetText(202817, item.name); // color_cheng
		case 6:
			return TextData.GetText(202818, item.name); // color_hong
		default:
			return item.name;
		}
	}
}
