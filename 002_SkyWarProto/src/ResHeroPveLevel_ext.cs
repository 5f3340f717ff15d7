/*
 * Finds a PVE level's boss by taking the monster at index bosspos and looking up its Id in the
 * ResHeroList table.
 */
using zenrelin;

public static class ResHeroPveLevel_ext
{
	public static ResHero GetBoss(this ResHeroPveLevel lv)
	{
		int id = lv.Monster[lv.bosspos].Id;
		// The as cast gives null when the table entry is not a ResHero.
		var hero = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(id) as ResHero;
		return hero;
	}
}
