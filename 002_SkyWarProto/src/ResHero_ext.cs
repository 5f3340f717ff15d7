using zenrelin;

using UnityEngine;

public static class ResHero_ext
{
	// parentTr: parent UI node to hold this model(can be null if only a model object wanted now)
	public static GameObject LoadUIModel(this ResHero hero, Transform parentTr = null)
	{
		if (parentTr != null)
		{
			// Existing children are removed first so the parent holds only this model.
			GameUtils.RemoveChildren(parentTr, null, false);
		}
		
		var prefab = GameUtils.InstantiateGameObject("UI/Model/Characters/" + hero.Model + ".prefab", parentTr);
		
		// Scale is stored in thousandths, e.g. 1500 gives 1.5. z stays 1.
		prefab.transform.localScale = new Vector3(hero.Scale * 0.001f, hero.Scale * 0.001f, 1f);
		
		return prefab;
	}
	
	public static string GetUIModelPath(this ResHero hero)
	{
		return GameUtils.GetHeroModelPath(hero);
	}
}
