/*
 * Reads state from map building data. The config id is the last three decimal digits of the uid,
 * so 12034 gives 34. A nonzero upgrade start time means the building is upgrading.
 */
namespace SkyWarProto
{
	public static class MapBuilding_Ext
	{
		public static int GetBuildingCfgID(this MapBuilding b)
		{
			return b.iUidBuilding % 1000;
		}
		
		public static bool IsUpgrading(this MapBuilding b)
		{
			return b.uiTimeUpdateStart != 0;
		}
	}
}
