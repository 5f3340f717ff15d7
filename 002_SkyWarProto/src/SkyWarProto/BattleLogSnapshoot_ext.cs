/*
 * Decodes a compressed battle snapshot and finds heroes in it. DecompressBattleLog must fill the
 * snapshot before GetHeroById has any heroes to search.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
	public static class BattleLogSnapshoot_ext
	{
		public static bool DecompressBattleLog(this BattleLogSnapshoot data, List<SByte> acdata)
		{
			SByte[] bdata = acdata.ToArray();
			byte[] bytes = new byte[bdata.Length];
			// BlockCopy copies raw bytes, so each SByte keeps its bit pattern; for example, -1
			// becomes 255.
			Buffer.BlockCopy(bdata, 0, bytes, 0, bdata.Length);
			byte[] decompress = ResourceManager.Decompress(bytes);

			int usedsize = 0;
			// unpack reports success as 0, and any other code makes this return false.
			if ((int)data.unpack(decompress, decompress.Length, ref usedsize) == 0)
			{
				return true;
			}

			return false;
		}
		
		public static BatHeroSnapshoot GetHeroById(this BattleLogSnapshoot log, int hero_id)
		{
			// Find returns null when no hero has the given id.
			var result = log.stbattleData.astheros.Find((BatHeroSnapshoot hero) => hero.iuidBatHero == hero_id );
			return result;
		}
	}
}
