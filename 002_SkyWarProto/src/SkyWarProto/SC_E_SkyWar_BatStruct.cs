/*
 * Defines the battle records of this protocol and turns each one into a flat byte sequence and
 * back. Each class pairs a pack and an unpack that walk the same fields in the same order. The
 * byte-array overloads only wrap the buffer in a DrWriteBuf or DrReadBuf, call the buffer overload
 * and report how many bytes were used. Lists travel as a count field followed by that many
 * elements. Nested records such as players, heroes, troops and map blocks get the same buffer and
 * version, so their bytes land inline. Any error from a read or write stops the walk at once and
 * is returned unchanged.
 */
using System.Collections.Generic;

namespace SkyWarProto
{

	/***********************SC_SkyWar_BatTroops战斗阵营 begin***********************/
	[System.Serializable]
	public class BatTroops : ProtoBase
	{
        /// <summary>
        /// One side of a battle: its current and maximum hit points, then a counted list of
        /// players. On the wire the order is ihp, ihpMax, iplayersRef, then each BatPlayer's own
        /// bytes in list order. For ihp 40, ihpMax 100 and two players the stream is 40, 100, 2,
        /// player 0, player 1.
        /// </summary>
        public int     ihp;
        public int     ihpMax;
        /// <summary>
        /// Both loops run on this count, not on astplayers.Count, so callers must set it
        /// themselves. After unpack it equals the number of players read back.
        /// </summary>
        public int     iplayersRef;
        public List<BatPlayer> astplayers = new List<BatPlayer>();
		public BatTroops()
		{
		}

		/// <summary>
		/// Does no work and always reports DR_NO_ERROR. Fields keep the values set by their
		/// initializers.
		/// </summary>
		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// usedSize is taken from the writer whether or not packing succeeded. After an error it
		/// tells how far the bytes got, not the size of a complete record.
		/// </summary>
		public DrError.ErrorType pack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf pkgWriter = new DrWriteBuf (buffer, size);
			DrError.ErrorType iRet = pack (pkgWriter, cutVer);
			usedSize = pkgWriter.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType pack( DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			// Zero means no version was asked for, and anything above CURRVERSION cannot be
			// produced, so both are replaced by CURRVERSION. Since CURRVERSION is 1, a request of
			// 0, 1 or 7 becomes 1 before it is passed to the nested players.
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 编码ihp
			iRet = dstBuf.WriteInt32(ihp);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码ihpMax
			iRet = dstBuf.WriteInt32(ihpMax);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码iplayersRef
			iRet = dstBuf.WriteInt32(iplayersRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astplayers
			for (int i=0; i<iplayersRef; ++i)
			{
				// Indexes astplayers directly, so the list must hold at least iplayersRef entries.
				// With iplayersRef 1 and three players in the list, only the first is written and
				// the reader rebuilds a list of one. A negative count is written as is, followed
				// by no players.
				iRet = astplayers[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					// The first failing player ends the whole pack, and bytes already written stay
					// in the buffer.
					return iRet;
				}
			}
			// Every path that reaches this line has passed all checks, so iRet is DR_NO_ERROR
			// here.
			return iRet;
		}

		public DrError.ErrorType unpack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf pkgReader = new DrReadBuf (buffer, size);
			DrError.ErrorType iRet = unpack (pkgReader, cutVer);
			// As with packing, usedSize shows how far reading advanced even when the result is an
			// error.
			usedSize = pkgReader.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType unpack( DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 解码ihp
			iRet = srcBuf.ReadInt32(ref ihp );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码ihpMax
			iRet = srcBuf.ReadInt32(ref ihpMax );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码iplayersRef
			iRet = srcBuf.ReadInt32(ref iplayersRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astplayers
			astplayers.Clear();
			// The list was emptied just above, so unpacking into a reused object replaces its
			// players instead of appending to them. A zero or negative count leaves the list
			// empty.
			for (int i=0; i<iplayersRef; ++i)
			{
				// A fresh BatPlayer is appended before it is decoded so that index i exists for
				// the unpack call.
				astplayers.Add(new BatPlayer() );
				iRet = astplayers[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					// Returning here leaves the object half updated. ihp, ihpMax and the count
					// hold new values, and the list holds the players decoded so far plus the one
					// that failed.
					return iRet;
				}
			}
			return iRet;
		}
		/// <summary>
		/// CURRVERSION is the ceiling used by the version clamp at the top of pack and unpack.
		/// </summary>
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}
	}
	/***********************SC_SkyWar_BatTroops战斗阵营 end***********************/

    /***********************SC_SkyWar_BatEndTroops战斗结束阵营数据 begin***********************/
    [System.Serializable]
    public class BatEndTroops : ProtoBase
    {
        /// <summary>
        /// Hit-point pair for a side at the end of a battle. Its bytes are ihp then ihpMax, the
        /// same as the first two fields of BatTroops, but with no player count or list after them.
        /// </summary>
        public int ihp;
        public int ihpMax;
        public BatEndTroops()
        {
        }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Same wrapper pattern as the other records: the DrWriteBuf exists only for this call, and
        /// usedSize is read from it before returning.
        /// </summary>
        public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrWriteBuf pkgWriter = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = pack(pkgWriter, cutVer);
            usedSize = pkgWriter.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // 编码ihp
            iRet = dstBuf.WriteInt32(ihp);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 编码ihpMax
            iRet = dstBuf.WriteInt32(ihpMax);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf pkgReader = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = unpack(pkgReader, cutVer);
            usedSize = pkgReader.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the two values in the order pack wrote them. A failure on ihpMax leaves ihp
        /// already overwritten.
        /// </summary>
        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }
            // 解码ihp
            iRet = srcBuf.ReadInt32(ref ihp);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 解码ihpMax
            iRet = srcBuf.ReadInt32(ref ihpMax);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }
    }
    /***********************SC_SkyWar_BatEndTroops战斗结束阵营数据 end***********************/

	/***********************SC_SkyWar_BattleMgr战斗管理器 begin***********************/
	[System.Serializable]
	public class BattleMgr : ProtoBase
	{
        /// <summary>
        /// Full battle state. The wire order is nine scalars, battle type through uiUIDBufferNext.
        /// Then come troops, map blocks, heroes and the action order, each as a count plus
        /// elements, then icurActionBatHeroID, then end-of-battle heroes and troops as count plus
        /// elements. pack and unpack must keep this order exactly; moving a field in one but not
        /// the other shifts every later value.
        /// </summary>
        public int     ibatType;
        public int     imapData;
        public int     iendState;
        public int     iwinCampUid;
        public int     iroundIDCur;
        /// <summary>
        /// The two random values and the two UID counters are unsigned and go through WriteUInt32
        /// and ReadUInt32. The other scalars use the Int32 calls, and each pair must match on both
        /// sides.
        /// </summary>
        public uint    uirandomStart;
        public uint    uirandomCur;
        public uint    uiUIDBiologyNext;
        public uint    uiUIDBufferNext;
        /// <summary>
        /// Each Ref field is the element count for the list declared right after it. pack trusts
        /// the count, not the list's Count. unpack sets the count first and then rebuilds the list
        /// from it.
        /// </summary>
        public int     itroopsRef;
        public List<BatTroops> asttroops = new List<BatTroops>();
        public int     imapBlockRef;
        public List<MapBlockItem> astmapBlock = new List<MapBlockItem>();
        public int     iherosRef;
        public List<BatHero> astheros = new List<BatHero>();
        public int     iactionOrderRef;
        /// <summary>
        /// Plain ints, written one by one with WriteInt32 instead of through a nested pack.
        /// </summary>
        public List<int> aiactionOrder = new List<int>();
        public int     icurActionBatHeroID;
        public int     iBatEndHerosRef;
        /// <summary>
        /// Uses the same BatHero type as astheros, so both lists share the hero layout.
        /// </summary>
        public List<BatHero> astBatEndHeros = new List<BatHero>();
        public int     iBatEndTroopsRef;
        public List<BatEndTroops> astBatEndTroops = new List<BatEndTroops>();
		public BattleMgr()
		{
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		public DrError.ErrorType pack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf pkgWriter = new DrWriteBuf (buffer, size);
			DrError.ErrorType iRet = pack (pkgWriter, cutVer);
			usedSize = pkgWriter.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType pack( DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 编码ibatType
			iRet = dstBuf.WriteInt32(ibatType);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码imapData
			iRet = dstBuf.WriteInt32(imapData);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码iendState
			iRet = dstBuf.WriteInt32(iendState);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码iwinCampUid
			iRet = dstBuf.WriteInt32(iwinCampUid);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码iroundIDCur
			iRet = dstBuf.WriteInt32(iroundIDCur);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码uirandomStart
			iRet = dstBuf.WriteUInt32(uirandomStart);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码uirandomCur
			iRet = dstBuf.WriteUInt32(uirandomCur);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码uiUIDBiologyNext
			iRet = dstBuf.WriteUInt32(uiUIDBiologyNext);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码uiUIDBufferNext
			iRet = dstBuf.WriteUInt32(uiUIDBufferNext);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码itroopsRef
			iRet = dstBuf.WriteInt32(itroopsRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码asttroops
			for (int i=0; i<itroopsRef; ++i)
			{
				// asttroops must hold at least itroopsRef entries. When i passes the end of the
				// list, the List indexer throws instead of returning an error code.
				iRet = asttroops[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 编码imapBlockRef
			iRet = dstBuf.WriteInt32(imapBlockRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astmapBlock
			for (int i=0; i<imapBlockRef; ++i)
			{
				// Map blocks are packed after the troop list and before the hero count, the same
				// slot where unpack reads them.
				iRet = astmapBlock[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 编码iherosRef
			iRet = dstBuf.WriteInt32(iherosRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astheros
			for (int i=0; i<iherosRef; ++i)
			{
				iRet = astheros[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 编码iactionOrderRef
			iRet = dstBuf.WriteInt32(iactionOrderRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码aiactionOrder
			for (int i=0; i<iactionOrderRef; ++i)
			{
				// Each action-order entry is a bare Int32. Three entries add three values after
				// the count, with nothing written per entry before them.
				iRet = dstBuf.WriteInt32(aiactionOrder[i]);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 编码icurActionBatHeroID
			iRet = dstBuf.WriteInt32(icurActionBatHeroID);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 编码iBatEndHerosRef
            iRet = dstBuf.WriteInt32(iBatEndHerosRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 编码astBatEndHeros
            for (int i = 0; i < iBatEndHerosRef; ++i)
            {
                // End-of-battle heroes use BatHero.pack, the same routine as the live heroes
                // above.
                iRet = astBatEndHeros[i].pack(dstBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // 编码iBatEndTroopsRef
            iRet = dstBuf.WriteInt32(iBatEndTroopsRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 编码astBatEndTroops
            for (int i = 0; i < iBatEndTroopsRef; ++i)
            {
                // End troops carry only hit points, so this tail is a count followed by ihp,
                // ihpMax pairs. With iBatEndTroopsRef 2 the tail is 2, ihp0, ihpMax0, ihp1,
                // ihpMax1.
                iRet = astBatEndTroops[i].pack(dstBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
		}

		public DrError.ErrorType unpack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf pkgReader = new DrReadBuf (buffer, size);
			DrError.ErrorType iRet = unpack (pkgReader, cutVer);
			// usedSize comes from the reader after the call, whether or not it succeeded.
			usedSize = pkgReader.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType unpack( DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 解码ibatType
			iRet = srcBuf.ReadInt32(ref ibatType );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码imapData
			iRet = srcBuf.ReadInt32(ref imapData );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码iendState
			iRet = srcBuf.ReadInt32(ref iendState );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码iwinCampUid
			iRet = srcBuf.ReadInt32(ref iwinCampUid );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码iroundIDCur
			iRet = srcBuf.ReadInt32(ref iroundIDCur );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码uirandomStart
			iRet = srcBuf.ReadUInt32(ref uirandomStart );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码uirandomCur
			iRet = srcBuf.ReadUInt32(ref uirandomCur );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码uiUIDBiologyNext
			iRet = srcBuf.ReadUInt32(ref uiUIDBiologyNext );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码uiUIDBufferNext
			iRet = srcBuf.ReadUInt32(ref uiUIDBufferNext );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码itroopsRef
			iRet = srcBuf.ReadInt32(ref itroopsRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码asttroops
			asttroops.Clear();
			for (int i=0; i<itroopsRef; ++i)
			{
				// The new troop is appended before decoding so asttroops[i] exists. Each
				// BatTroops.unpack then clears and rebuilds its own player list.
				asttroops.Add(new BatTroops() );
				iRet = asttroops[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 解码imapBlockRef
			iRet = srcBuf.ReadInt32(ref imapBlockRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astmapBlock
			astmapBlock.Clear();
			for (int i=0; i<imapBlockRef; ++i)
			{
				// Each MapBlockItem is created with its parameterless constructor and filled by
				// its own unpack.
				astmapBlock.Add(new MapBlockItem() );
				iRet = astmapBlock[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 解码iherosRef
			iRet = srcBuf.ReadInt32(ref iherosRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astheros
			astheros.Clear();
			for (int i=0; i<iherosRef; ++i)
			{
				astheros.Add(new BatHero() );
				iRet = astheros[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 解码iactionOrderRef
			iRet = srcBuf.ReadInt32(ref iactionOrderRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码aiactionOrder
			aiactionOrder.Clear();
			for (int i=0; i<iactionOrderRef; ++i)
			{
				// A placeholder 0 is appended so index i exists. The value is read into a local
				// because a List indexer cannot be passed as a ref argument.
				aiactionOrder.Add(0);
				int tmpValue = 0;
				iRet = srcBuf.ReadInt32( ref tmpValue );
                // The slot is assigned before the error check. If the read fails, the last entry
                // holds whatever tmpValue holds at that point, which starts at 0.
                aiactionOrder[i] = tmpValue;
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 解码icurActionBatHeroID
			iRet = srcBuf.ReadInt32(ref icurActionBatHeroID );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 解码iBatEndHerosRef
            iRet = srcBuf.ReadInt32(ref iBatEndHerosRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 解码astBatEndHeros
            astBatEndHeros.Clear();
            for (int i = 0; i < iBatEndHerosRef; ++i)
            {
                // End heroes are rebuilt from scratch after the Clear above, in the same way as
                // astheros.
                astBatEndHeros.Add(new BatHero());
                iRet = astBatEndHeros[i].unpack(srcBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // 解码iBatEndTroopsRef
            iRet = srcBuf.ReadInt32(ref iBatEndTroopsRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 解码astBatEndTroops
            astBatEndTroops.Clear();
            for (int i = 0; i < iBatEndTroopsRef; ++i)
            {
                // Each BatEndTroops reads only its two hit-point values. A short buffer fails
                // inside that call, and the error is passed up unchanged.
                astBatEndTroops.Add(new BatEndTroops());
                iRet = astBatEndTroops[i].unpack(srcBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // Reaching here means every field and list was read, so iRet is DR_NO_ERROR.
            return iRet;
		}
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}
	}
	/***********************SC_SkyWar_BattleMgr战斗管理器 end***********************/

	/***********************SC_SkyWarBattleMgrSnapshoot战斗管理器快照 begin***********************/
	[System.Serializable]
	public class BattleMgrSnapshoot : ProtoBase
	{
		/// <summary>
		/// Reduced battle record. cbatType, cwinCampUid and croundIDCur are sbytes written with
		/// WriteInt8, so they hold only -128 to 127. Copying one from BattleMgr's int fields needs
		/// an explicit cast. Compared with BattleMgr, this record has no end state, current random
		/// value, UID counters, action order or current hero ID.
		/// </summary>
		public sbyte cbatType;
		public int imapData;
		public sbyte cwinCampUid;
		public sbyte croundIDCur;
		public uint uirandomStart;
		public int itroopsRef;
		public List<BatTroops> asttroops = new List<BatTroops>();
		public int imapBlockRef;
		public List<MapBlockItem> astmapBlock = new List<MapBlockItem>();
		public int iherosRef;
		/// <summary>
		/// Live and end-of-battle heroes are both BatHeroSnapshoot here, not BatHero. Together with
		/// the one-byte scalars, this means a BattleMgr stream cannot be read as this record, or
		/// the reverse.
		/// </summary>
		public List<BatHeroSnapshoot> astheros = new List<BatHeroSnapshoot>();
        public int iBatEndHerosRef;
        public List<BatHeroSnapshoot> astBatEndHeros = new List<BatHeroSnapshoot>();
        public int iBatEndTroopsRef;
        public List<BatEndTroops> astBatEndTroops = new List<BatEndTroops>();
		public BattleMgrSnapshoot()
		{
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		public DrError.ErrorType pack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf pkgWriter = new DrWriteBuf (buffer, size);
			DrError.ErrorType iRet = pack (pkgWriter, cutVer);
			usedSize = pkgWriter.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType pack( DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 编码cbatType
			iRet = dstBuf.WriteInt8(cbatType);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码imapData
			iRet = dstBuf.WriteInt32(imapData);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码cwinCampUid
			iRet = dstBuf.WriteInt8(cwinCampUid);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码croundIDCur
			iRet = dstBuf.WriteInt8(croundIDCur);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码uirandomStart
			iRet = dstBuf.WriteUInt32(uirandomStart);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码itroopsRef
			iRet = dstBuf.WriteInt32(itroopsRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码asttroops
			for (int i=0; i<itroopsRef; ++i)
			{
				// Troops and map blocks use the same record types, and the same relative order, as
				// in BattleMgr.
				iRet = asttroops[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 编码imapBlockRef
			iRet = dstBuf.WriteInt32(imapBlockRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astmapBlock
			for (int i=0; i<imapBlockRef; ++i)
			{
				iRet = astmapBlock[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 编码iherosRef
			iRet = dstBuf.WriteInt32(iherosRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astheros
			for (int i=0; i<iherosRef; ++i)
			{
				iRet = astheros[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
           
            // 编码iBatEndHerosRef
            iRet = dstBuf.WriteInt32(iBatEndHerosRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 编码astBatEndHeros
            for (int i = 0; i < iBatEndHerosRef; ++i)
            {
                iRet = astBatEndHeros[i].pack(dstBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // 编码iBatEndTroopsRef
            iRet = dstBuf.WriteInt32(iBatEndTroopsRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 编码astBatEndTroops
            for (int i = 0; i < iBatEndTroopsRef; ++i)
            {
                // The tail is laid out as in BattleMgr: the end-troop count, then ihp, ihpMax per
                // entry.
                iRet = astBatEndTroops[i].pack(dstBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
		}

		public DrError.ErrorType unpack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf pkgReader = new DrReadBuf (buffer, size);
			DrError.ErrorType iRet = unpack (pkgReader, cutVer);
			usedSize = pkgReader.GetUsedSize ();
			return iRet;
		}

		/// <summary>
		/// Mirrors pack field for field. The three sbyte fields come back through ReadInt8, and
		/// both hero lists are rebuilt as BatHeroSnapshoot.
		/// </summary>
		public DrError.ErrorType unpack( DrReadBuf srcBuf, uint cutVer = 0)
		{
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 解码cbatType
			iRet = srcBuf.ReadInt8(ref cbatType );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码imapData
			iRet = srcBuf.ReadInt32(ref imapData );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码cwinCampUid
			iRet = srcBuf.ReadInt8(ref cwinCampUid );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码croundIDCur
			iRet = srcBuf.ReadInt8(ref croundIDCur );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码uirandomStart
			iRet = srcBuf.ReadUInt32(ref uirandomStart );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码itroopsRef
			iRet = srcBuf.ReadInt32(ref itroopsRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码asttroops
			asttroops.Clear();
			for (int i=0; i<itroopsRef; ++i)
			{
				// Each appended BatTroops is filled by its own unpack, which clears and refills
				// its players.
				asttroops.Add(new BatTroops() );
				iRet = asttroops[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 解码imapBlockRef
			iRet = srcBuf.ReadInt32(ref imapBlockRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astmapBlock
			astmapBlock.Clear();
			for (int i=0; i<imapBlockRef; ++i)
			{
				astmapBlock.Add(new MapBlockItem() );
				iRet = astmapBlock[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			// 解码iherosRef
			iRet = srcBuf.ReadInt32(ref iherosRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astheros
			astheros.Clear();
			for (int i=0; i<iherosRef; ++i)
			{
				// Entries are created as BatHeroSnapshoot, matching the type that pack wrote.
				astheros.Add(new BatHeroSnapshoot() );
				iRet = astheros[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
          
            // 解码iBatEndHerosRef
            iRet = srcBuf.ReadInt32(ref iBatEndHerosRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 解码astBatEndHeros
            astBatEndHeros.Clear();
            for (int i = 0; i < iBatEndHerosRef; ++i)
            {
                astBatEndHeros.Add(new BatHeroSnapshoot());
                iRet = astBatEndHeros[i].unpack(srcBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // 解码iBatEndTroopsRef
            iRet = srcBuf.ReadInt32(ref iBatEndTroopsRef);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 解码astBatEndTroops
            astBatEndTroops.Clear();
            for (int i = 0; i < iBatEndTroopsRef; ++i)
            {
                astBatEndTroops.Add(new BatEndTroops());
                iRet = astBatEndTroops[i].unpack(srcBuf, cutVer);
                if (iRet != DrError.ErrorType.DR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
		}
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}
	}
	/***********************SC_SkyWarBattleMgrSnapshoot战斗管理器快照 end***********************/

	/***********************SC_SkyWar_InitHero战斗初始化英雄 begin***********************/
	[System.Serializable]
	public class BatInitHero : ProtoBase
	{
        /// <summary>
        /// Starting data for one hero at battle start. Wire order: iuidHero, icfgID, ilevel,
        /// iStarLevel, iuidPos, the nested stInfoEx record, the two refresh times, iMaxRecoverHp
        /// and uiTimeHPBadlyWounded. The three time fields are unsigned; every other scalar is
        /// Int32.
        /// </summary>
        public int     iuidHero;
        public int     icfgID;
        public int     ilevel;
        public int     iStarLevel;
        public int     iuidPos;
        /// <summary>
        /// Created with the object and never replaced by unpack. pack calls it directly, and unpack
        /// fills the same instance in place. Setting it to null would make both calls throw a
        /// NullReferenceException.
        /// </summary>
        public HeroBMInfoEx    stInfoEx = new HeroBMInfoEx();
        public uint    uiTimeLastRefreshHP;
        public uint    uiTimeLastRefreshVIT;
        public int     iMaxRecoverHp;
        public uint    uiTimeHPBadlyWounded;      
		public BatInitHero()
		{
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		public DrError.ErrorType pack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf pkgWriter = new DrWriteBuf (buffer, size);
			DrError.ErrorType iRet = pack (pkgWriter, cutVer);
			usedSize = pkgWriter.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType pack( DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 编码iuidHero
			iRet = dstBuf.WriteInt32(iuidHero);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码icfgID
			iRet = dstBuf.WriteInt32(icfgID);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码ilevel
			iRet = dstBuf.WriteInt32(ilevel);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 编码iStarLevel
            iRet = dstBuf.WriteInt32(iStarLevel);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
			// 编码iuidPos
			iRet = dstBuf.WriteInt32(iuidPos);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 编码stInfoEx
            iRet = stInfoEx.pack(dstBuf, cutVer);
			// The nested record is written inline with no length or count before it, so the reader
			// must call HeroBMInfoEx.unpack at exactly this point.
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 编码uiTimeLastRefreshHP
            iRet = dstBuf.WriteUInt32(uiTimeLastRefreshHP);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 编码uiTimeLastRefreshVIT
            iRet = dstBuf.WriteUInt32(uiTimeLastRefreshVIT);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
			// 编码iMaxRecoverHp
			iRet = dstBuf.WriteInt32(iMaxRecoverHp);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 编码uiTimeHPBadlyWounded
            iRet = dstBuf.WriteUInt32(uiTimeHPBadlyWounded);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
		}

		public DrError.ErrorType unpack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf pkgReader = new DrReadBuf (buffer, size);
			DrError.ErrorType iRet = unpack (pkgReader, cutVer);
			usedSize = pkgReader.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType unpack( DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 解码iuidHero
			iRet = srcBuf.ReadInt32(ref iuidHero );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码icfgID
			iRet = srcBuf.ReadInt32(ref icfgID );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码ilevel
			iRet = srcBuf.ReadInt32(ref ilevel );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 解码iStarLevel
            iRet = srcBuf.ReadInt32(ref iStarLevel);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
			// 解码iuidPos
			iRet = srcBuf.ReadInt32(ref iuidPos );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 解码stInfoEx
            iRet = stInfoEx.unpack(srcBuf, cutVer);
			// stInfoEx is decoded in place, at the same position pack wrote it, between iuidPos
			// and the refresh times.
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 解码uiTimeLastRefreshHP
            iRet = srcBuf.ReadUInt32(ref uiTimeLastRefreshHP);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // 解码uiTimeLastRefreshVIT
            iRet = srcBuf.ReadUInt32(ref uiTimeLastRefreshVIT);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
			// 解码iMaxRecoverHp
			iRet = srcBuf.ReadInt32(ref iMaxRecoverHp );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
            // 解码uiTimeHPBadlyWounded
            iRet = srcBuf.ReadUInt32(ref uiTimeHPBadlyWounded);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // All reads succeeded if control gets here, so iRet is DR_NO_ERROR.
            return iRet;
		}
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}
	}
	/***********************SC_SkyWar_InitHero战斗初始化英雄 end***********************/

	/***********************SC_SkyWar_InitPlayer战斗初始化玩家 begin***********************/
	[System.Serializable]
	public class BatInitPlayer : ProtoBase
	{
        /// <summary>
        /// One player at battle start. Wire order: ieRobot, iuidRole, szname, szclanName, ieAuto,
        /// then iheroListRef and that many BatInitHero records.
        /// </summary>
        public int     ieRobot;
        public int     iuidRole;
        /// <summary>
        /// Both names start as string.Empty, not null. They are written and read with a second
        /// argument of 32, and pack and unpack must keep passing the same number.
        /// </summary>
        public string  szname = string.Empty;
        public string  szclanName = string.Empty;
        public int     ieAuto;
        public int     iheroListRef;
        public List<BatInitHero> astheroList = new List<BatInitHero>();
		public BatInitPlayer()
		{
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		public DrError.ErrorType pack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf pkgWriter = new DrWriteBuf (buffer, size);
			DrError.ErrorType iRet = pack (pkgWriter, cutVer);
			usedSize = pkgWriter.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType pack( DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 编码ieRobot
			iRet = dstBuf.WriteInt32(ieRobot);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码iuidRole
			iRet = dstBuf.WriteInt32(iuidRole);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码szname
			iRet = dstBuf.WriteString(szname,32);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码szclanName
			iRet = dstBuf.WriteString(szclanName,32);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码ieAuto
			iRet = dstBuf.WriteInt32(ieAuto);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码iheroListRef
			iRet = dstBuf.WriteInt32(iheroListRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astheroList
			for (int i=0; i<iheroListRef; ++i)
			{
				// astheroList must hold at least iheroListRef heroes. Each hero writes its nested
				// stInfoEx along with it.
				iRet = astheroList[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}

		public DrError.ErrorType unpack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf pkgReader = new DrReadBuf (buffer, size);
			DrError.ErrorType iRet = unpack (pkgReader, cutVer);
			usedSize = pkgReader.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType unpack( DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 解码ieRobot
			iRet = srcBuf.ReadInt32(ref ieRobot );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码iuidRole
			iRet = srcBuf.ReadInt32(ref iuidRole );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码szname
			iRet = srcBuf.ReadString(ref szname,32);
			// Read back with the same 32 that WriteString received for this field.
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码szclanName
			iRet = srcBuf.ReadString(ref szclanName,32);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码ieAuto
			iRet = srcBuf.ReadInt32(ref ieAuto );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码iheroListRef
			iRet = srcBuf.ReadInt32(ref iheroListRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astheroList
			astheroList.Clear();
			for (int i=0; i<iheroListRef; ++i)
			{
				// A new BatInitHero is appended before decoding, and its constructor-created
				// stInfoEx receives the nested data.
				astheroList.Add(new BatInitHero() );
				iRet = astheroList[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}
	}
	/***********************SC_SkyWar_InitPlayer战斗初始化玩家 end***********************/

	/***********************SC_SkyWar_InitTroops战斗初始化阵营 begin***********************/
	[System.Serializable]
	public class BatInitTroops : ProtoBase
	{
        /// <summary>
        /// Starting roster of one side: only a player count followed by that many BatInitPlayer
        /// records. Unpacking it rebuilds the full tree of players, their heroes and each hero's
        /// stInfoEx.
        /// </summary>
        public int     iplayersRef;
        public List<BatInitPlayer> astplayers = new List<BatInitPlayer>();
		public BatInitTroops()
		{
		}

		public DrError.ErrorType construct()
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			return iRet;
		}

		public DrError.ErrorType pack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf pkgWriter = new DrWriteBuf (buffer, size);
			DrError.ErrorType iRet = pack (pkgWriter, cutVer);
			usedSize = pkgWriter.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType pack( DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 编码iplayersRef
			iRet = dstBuf.WriteInt32(iplayersRef);
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 编码astplayers
			for (int i=0; i<iplayersRef; ++i)
			{
				// astplayers must hold at least iplayersRef entries, since the count alone decides
				// how many are written.
				iRet = astplayers[i].pack( dstBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}

		public DrError.ErrorType unpack( byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf pkgReader = new DrReadBuf (buffer, size);
			DrError.ErrorType iRet = unpack (pkgReader, cutVer);
			usedSize = pkgReader.GetUsedSize ();
			return iRet;
		}

		public DrError.ErrorType unpack( DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}
			// 解码iplayersRef
			iRet = srcBuf.ReadInt32(ref iplayersRef );
			if (iRet != DrError.ErrorType.DR_NO_ERROR)
			{
				return iRet;
			}
			// 解码astplayers
			astplayers.Clear();
			// The list was cleared just before this loop, so a reused object ends up with exactly
			// iplayersRef players, or none if the count is zero or negative.
			for (int i=0; i<iplayersRef; ++i)
			{
				astplayers.Add(new BatInitPlayer() );
				iRet = astplayers[i].unpack( srcBuf, cutVer);
				if (iRet != DrError.ErrorType.DR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}
		/// <summary>
		/// As in every class here, CURRVERSION is 1, so the clamp turns any requested cutVer into
		/// 1.
		/// </summary>
		private enum VERSION
		{
			BASEVERSION = 1,
			CURRVERSION = 1,
		}
	}
	/***********************SC_SkyWar_InitTroops战斗初始化阵营 end***********************/
}
