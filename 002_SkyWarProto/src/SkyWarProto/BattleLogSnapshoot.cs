/*
 * Serializes a replay as the start state followed by six count-prefixed lists, always in this
 * order: orders, rounds, hero actions, buff triggers, buff removals and passive buff additions.
 * The byte-array overload runs the stream unpack over a DrReadBuf and reports the bytes used.
 * Every step is guarded by ret == 0, so the first failing call ends both pack and unpack and its
 * code is returned.
 */
using System;
using System.Collections.Generic;

namespace SkyWarProto
{
    /// <summary>
    /// A battle replay: the battle's start state, then the order stream and the typed
    /// lists its entries index into (rounds, hero actions, buff triggers, buff removals, passive buffs).
    /// </summary>
    [Serializable]
    public class BattleLogSnapshoot : ProtoBase
    {
        public BattleMgrSnapshoot stbattleData = new BattleMgrSnapshoot();
        public List<BatOrder> astbatOrder = new List<BatOrder>();
        public List<BatLogRound> astround = new List<BatLogRound>();
        public List<BatHeroAction> astheroAction = new List<BatHeroAction>();
        public List<BatLogBuffTigger> astbuffTigger = new List<BatLogBuffTigger>();
        public List<BatLogBuffRemove> astbuffRemove = new List<BatLogBuffRemove>();
        public List<BatLogBuffPassivityAdd> astbuffPassivity = new List<BatLogBuffPassivityAdd>();

        public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType ret = unpack(srcBuf, cutVer);
            // usedSize shows how far reading got, even when it stopped on an error.
            usedSize = srcBuf.GetUsedSize();
            return ret;
        }

        public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            ret = stbattleData.pack(dstBuf, cutVer);
            // Example: with two orders, one round and the other lists empty, the stream is the
            // start state, then 2, order, order, 1, round, 0, 0, 0, 0.
            if (ret == 0) ret = dstBuf.WriteInt32(astbatOrder.Count);
            for (int i = 0; ret == 0 && i < astbatOrder.Count; i++) ret = astbatOrder[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astround.Count);
            for (int i = 0; ret == 0 && i < astround.Count; i++) ret = astround[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astheroAction.Count);
            for (int i = 0; ret == 0 && i < astheroAction.Count; i++) ret = astheroAction[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astbuffTigger.Count);
            for (int i = 0; ret == 0 && i < astbuffTigger.Count; i++) ret = astbuffTigger[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astbuffRemove.Count);
            for (int i = 0; ret == 0 && i < astbuffRemove.Count; i++) ret = astbuffRemove[i].pack(dstBuf, cutVer);
            if (ret == 0) ret = dstBuf.WriteInt32(astbuffPassivity.Count);
            for (int i = 0; ret == 0 && i < astbuffPassivity.Count; i++) ret = astbuffPassivity[i].pack(dstBuf, cutVer);
            return ret;
        }

        public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
        {
            DrError.ErrorType ret = DrError.ErrorType.DR_NO_ERROR;
            // If the start state fails to read, no list is cleared and all six keep their previous
            // contents.
            ret = stbattleData.unpack(srcBuf, cutVer);
            int count1 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count1);
            // Each list is cleared only after its count has been read, so after a failure the
            // lists past the failing point are left as they were before the call.
            if (ret == 0) astbatOrder.Clear();
            // Elements are added before they are read, so an element that fails stays in its list
            // partly filled.
            for (int i = 0; ret == 0 && i < count1; i++) { BatOrder v = new BatOrder(); astbatOrder.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count2 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count2);
            if (ret == 0) astround.Clear();
            // The counts give element numbers, not byte lengths, so reordering these blocks or
            // changing an element's layout breaks the reading of every later block.
            for (int i = 0; ret == 0 && i < count2; i++) { BatLogRound v = new BatLogRound(); astround.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count3 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count3);
            if (ret == 0) astheroAction.Clear();
            for (int i = 0; ret == 0 && i < count3; i++) { BatHeroAction v = new BatHeroAction(); astheroAction.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count4 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count4);
            if (ret == 0) astbuffTigger.Clear();
            for (int i = 0; ret == 0 && i < count4; i++) { BatLogBuffTigger v = new BatLogBuffTigger(); astbuffTigger.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count5 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count5);
            if (ret == 0) astbuffRemove.Clear();
            for (int i = 0; ret == 0 && i < count5; i++) { BatLogBuffRemove v = new BatLogBuffRemove(); astbuffRemove.Add(v); ret = v.unpack(srcBuf, cutVer); }
            int count6 = 0;
            if (ret == 0) ret = srcBuf.ReadInt32(ref count6);
            if (ret == 0) astbuffPassivity.Clear();
            // Six zero counts are the shortest possible tail after the start state.
            for (int i = 0; ret == 0 && i < count6; i++) { BatLogBuffPassivityAdd v = new BatLogBuffPassivityAdd(); astbuffPassivity.Add(v); ret = v.unpack(srcBuf, cutVer); }
            return ret;
        }
    }
}
