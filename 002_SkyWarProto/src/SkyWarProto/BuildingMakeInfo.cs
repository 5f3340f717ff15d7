/*
 * Serializes four scalar fields and then two count-prefixed queues, the making queue before the
 * finished queue, and reads them back in the same order. The start time is sent as an unsigned
 * 32-bit value and the other scalars as signed int32. Any nonzero result stops the remaining steps
 * and is returned.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// What a producing building is making: start time, resource count, unlocked queue
    /// slots, the making queue and the finished queue.
    /// </summary>
    [Serializable]
    public class BuildingMakeInfo : ProtoBase
    {
        public int iUidBuilding;
        /// <summary>
        /// Unsigned, so it uses WriteUInt32 and ReadUInt32 where the other scalars use the Int32
        /// calls.
        /// </summary>
        public uint uiTimeMakeStart;
        public int iResourceCount;
        public int iLevelUnlockGrid;
        public List<EquipQueueInfo> astMakeQueue = new List<EquipQueueInfo>();
        public List<GoodMakeInfoSnapshot> astCompleteQueue = new List<GoodMakeInfoSnapshot>();

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = dstBuf.WriteInt32(iUidBuilding);
            if (ret == 0) ret = dstBuf.WriteUInt32(uiTimeMakeStart);
            if (ret == 0) ret = dstBuf.WriteInt32(iResourceCount);
            if (ret == 0) ret = dstBuf.WriteInt32(iLevelUnlockGrid);
            // Example: two queued items and none finished give the building uid, start time,
            // resource count, unlock level, then 2, item, item, 0.
            if (ret == 0) ret = dstBuf.WriteInt32(astMakeQueue.Count);
            for (int i = 0; ret == 0 && i < astMakeQueue.Count; i++) ret = astMakeQueue[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astCompleteQueue.Count);
            for (int i = 0; ret == 0 && i < astCompleteQueue.Count; i++) ret = astCompleteQueue[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = srcBuf.ReadInt32(ref iUidBuilding);
            if (ret == 0) ret = srcBuf.ReadUInt32(ref uiTimeMakeStart);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iResourceCount);
            if (ret == 0) ret = srcBuf.ReadInt32(ref iLevelUnlockGrid);
            int count4 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count4);
            // The making queue is cleared only after its count is read, so if any scalar read
            // failed, both queues keep their old entries.
            if (ret == 0) astMakeQueue.Clear();
            for (int i = 0; ret == 0 && i < count4; i++) { EquipQueueInfo v = new EquipQueueInfo(); astMakeQueue.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count5 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count5);
            if (ret == 0) astCompleteQueue.Clear();
            for (int i = 0; ret == 0 && i < count5; i++) { GoodMakeInfoSnapshot v = new GoodMakeInfoSnapshot(); astCompleteQueue.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
