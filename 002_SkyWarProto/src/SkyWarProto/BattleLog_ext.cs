/*
 * Decodes a compressed battle log the same way as the snapshot version. FilterDataByRound cuts the
 * order list down to one round, using NEXTROUND marker entries as the bounds. GetHeroById looks up
 * a hero in the decoded data.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
	public static class BattleLog_ext
	{
		public static bool DecompressBattleLog(this BattleLog data, List<SByte> acdata)
		{
			SByte[] bdata = acdata.ToArray();
			byte[] bytes = new byte[bdata.Length];
			// Copies the raw bits of each SByte into a byte array, so the decompressor gets the
			// original byte values.
			Buffer.BlockCopy(bdata, 0, bytes, 0, bdata.Length);
			byte[] decompress = ResourceManager.Decompress(bytes);

			int usedsize = 0;
			if ((int)data.unpack(decompress, decompress.Length, ref usedsize) == 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Example: for the orders [NEXTROUND 1, A, NEXTROUND 2, B, C, NEXTROUND 3, D] and round 2,
		/// this returns [B, C]. Marker entries are never added. A null log, a null order list or a
		/// round with no marker gives an empty list.
		/// </summary>
		public static List<BatOrder> FilterDataByRound(this BattleLog log, int round)
		{
			List<BatOrder> retList = new List<BatOrder>();
			int orderNum = log != null && log.astbatOrder != null ? log.astbatOrder.Count : 0;
			bool bBeginRecord = false;
			for (int i = 0; i < orderNum; i ++)
			{
				if (log.astbatOrder[i].ceLogType == (int)ENUM_BATORDER_TYPE.ENUM_BATORDER_TYPE_NEXTROUND)
				{
					if (log.astbatOrder[i].unindex == round)
					{
						bBeginRecord = true;
					}
					else
					{
						bBeginRecord = false;
						// Reaching the marker of the next round ends the scan early. Any other
						// non-matching marker only stops recording.
						if (log.astbatOrder[i].unindex == round + 1)
						{
							break;
						}
					}
				}
				else
				{
					if (bBeginRecord)
					{
						retList.Add(log.astbatOrder[i]);
					}
				}
			}
			return retList;
		}
		
		public static BatHero GetHeroById(this BattleLog log, int hero_id)
		{
			// Returns null when no hero matches hero_id.
			var result = log.stbattleData.astheros.Find((BatHero hero) => hero.iuidBatHero == hero_id );
			return result;
		}

		
	}
}
