/*
 * Sends every main-land building as an Int32 count followed by each MapBuilding through that
 * type's own pack and unpack, passing cutVer along.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// All buildings of the main land.
    /// </summary>
    [Serializable]
    public class MapBuildingMgr : ProtoBase
    {
        public List<MapBuilding> astMapBuildingList = new List<MapBuilding>();

        /// <summary>
        /// Returns the first failing building's error and packs none after it.
        /// </summary>
        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(astMapBuildingList.Count);
            for (int i = 0; ret == 0 && i < astMapBuildingList.Count; i++) ret = astMapBuildingList[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            int count0 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count0);
            // Clearing waits for a good count read; a count of 0 or less leaves the list empty,
            // and a failing building stays in it half read.
            if (ret == 0) astMapBuildingList.Clear();
            for (int i = 0; ret == 0 && i < count0; i++) { MapBuilding v = new MapBuilding(); astMapBuildingList.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
