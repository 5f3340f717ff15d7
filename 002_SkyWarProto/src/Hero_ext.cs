/*
 * Extension methods that load a hero's UI icon, falling back to a fixed default icon when the
 * configured one fails to load, and its UI model from its config.
 */
using System;
using SkyWarProto;
using zenrelin;

////////////////////英雄形象渲染///////////////////
////////////////////英雄形象渲染///////////////////

public static class Hero_ext
{
	public static UnityEngine.Sprite GetUIIconSprite(this Hero hero)
	{
		UnityEngine.Sprite sprite = GameUtils.LoadUISprite("Hero/HeroIcons/" + hero.m_id_cfg.Icon);
		// The fallback is used only when the configured icon loads as null.
		if (sprite == null)
		{
			UnityEngine.Debug.LogError("cannot find HeroIcon, use default:paoshou");
			sprite = GameUtils.LoadUISprite("Hero/HeroIcons/paoshou");
		}
		return sprite;
	}
    
    [Obsolete("Use FastLoader instead")]
	public static UnityEngine.GameObject LoadUIModel(this Hero hero, UnityEngine.Transform parentTr = null)
	{
		return hero.m_id_cfg.LoadUIModel(parentTr);
	}
}
