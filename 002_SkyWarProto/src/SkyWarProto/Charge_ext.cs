/*
 * Maps a charge record to its diamond config by looking up iid in the ResDiamondList table. The as
 * cast gives null when the entry is not a ResDiamond.
 */
using zenrelin;
using UnityEngine;

namespace SkyWarProto
{
	public static class Charge_ext
	{
		public static ResDiamond GetConfig(this Charge record)
		{
			var res = TCoreSystem<TableLoader>.Instance.GetEntry<ResDiamondList>((int)record.iid) as ResDiamond;
			return res;
		}
	}
}
