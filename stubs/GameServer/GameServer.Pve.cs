// Stand-in for the game server (not the server): the PVE levels. Challenge (351 -> 352) fights the
// troop's heroes against the level's monsters (ResHeroPveLevelList) in a plain battle (the one a
// troop's attack on a city fights too, GameServer.World): each round
// every living hero, fastest first, strikes the first living enemy for its attack less half the
// target's defence (ResHeroLevelList at its level), until one side falls or 20 rounds pass; the
// battle is logged in the codec's battle log form (BattleLogSnapshoot, zlib-compressed) and a win
// clears the level (role property push) and gives its drops. Patrol (353 -> 354) sends a free troop
// to a cleared level, patrol complete (355 -> 356) ends it once the level's time has passed, and the
// box (357 -> 358), once that time has passed, gives the drops and frees the troop. A refusal is the error push (8).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const int PatrolState = 2, PatrolCompleteState = 3, TextOnPatrol = 1653;
    /// <summary>ResBuffList: the plain strike (skill display 1) every attack is logged as.</summary>
    private const int StrikeBuff = 1;

    private class Fighter
    {
        public BatHeroSnapshoot Snap;
        public int Hp, Attack, Defence, Speed;
    }

    private static Fighter NewFighter(int uid, int cfgID, int level, int camp, int slot, int hp)
    {
        ResHeroAttr attr = ((ResHeroLevel)TableLoader.Instance.GetEntry<ResHeroLevelList>(level)).Attr;
        BatHeroSnapshoot snap = new BatHeroSnapshoot { iuidBatHero = uid, icfgID = cfgID, clevel = (sbyte)level, cStarLevel = 1, iMaxHP = attr.Health, ccampUid = (sbyte)camp };
        snap.iCurHP = Math.Min(hp, attr.Health);
        snap.stpos.ix = slot % 3;
        snap.stpos.iy = slot / 3;
        return new Fighter { Snap = snap, Hp = snap.iCurHP, Attack = attr.Attack, Defence = attr.PhysicsDefense, Speed = attr.Speed };
    }

    private TroopsInfo PveTroop(ClientSession session, int troopUid, string what)
    {
        TroopsInfo troop = session.Role.Troops.Find(t => t.iUidTroops == troopUid);
        if (troop == null || !troop.aiUidHero.Exists(uid => uid != 0))
        {
            Refuse(session, session.Role, 201322, what + " with troop " + troopUid + " (no heroes)");
            return null;
        }
        return troop;
    }

    [MsgHandler(351)]
    private void OnDungeonChallenge(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSDungeonsChallengeReq body = req.stBody.stDungeonsChallengeReq;
        ResHeroPveLevel level = TableLoader.Instance.GetEntry<ResHeroPveLevelList>(body.iUidDungeons) as ResHeroPveLevel;
        TroopsInfo troop = PveTroop(session, body.iUidTroops, "challenge of level " + body.iUidDungeons);
        if (troop == null)
        {
            return;
        }
        if (level == null || level.ID > role.CompleteGateID + 1 || troop.ieState != (int)TroopState.Free)
        {
            Refuse(session, role, 201301, "challenge of level " + body.iUidDungeons);
            return;
        }

        List<Fighter> fighters = new List<Fighter>();
        AddTroopFighters(fighters, role, troop, 0);
        int slotOfMonster = 0;
        foreach (ResPveIdNum monster in level.Monster)
        {
            for (int n = 0; n < monster.Num; n++, slotOfMonster++)
            {
                fighters.Add(NewFighter(fighters.Count + 1, monster.Id, level.MonsterLevel, 1, slotOfMonster, int.MaxValue));
            }
        }
        BattleLogSnapshoot log = Battle(fighters);
        bool won = log.stbattleData.cwinCampUid == 0;

        CSMsg rsp = NewReply(req);
        CSDungeonsChallengeRsp rspBody = rsp.stBody.stDungeonsChallengeRsp;
        rspBody.ibSuccess = won ? 1 : 0;
        rspBody.acdata = Compress(log);
        Log("challenge of level " + level.ID + " by troop " + troop.iUidTroops + ": " + (won ? "won" : "lost") + " in " + log.astround.Count + " rounds, " + log.astbuffTigger.Count + " strikes");
        if (won)
        {
            GiveDrops(session, level, rspBody.stRewardGoods);
            if (level.ID > role.CompleteGateID)
            {
                role.CompleteGateID = level.ID;
                PushCompleteGate(session, role);
            }
        }
        session.Send(rsp);
    }

    /// <summary>The plain battle: camp 0 wins if it stands alone at the end; logged in order as the client replays it.</summary>
    private static BattleLogSnapshoot Battle(List<Fighter> fighters)
    {
        BattleLogSnapshoot log = new BattleLogSnapshoot();
        BattleMgrSnapshoot data = log.stbattleData;
        foreach (Fighter f in fighters)
        {
            data.astheros.Add(f.Snap);
            data.astmapBlock.Add(new MapBlockItem { ix = f.Snap.stpos.ix, iy = f.Snap.stpos.iy, iuidBatHero = f.Snap.iuidBatHero });
        }
        data.iherosRef = data.astheros.Count;
        data.imapBlockRef = data.astmapBlock.Count;

        List<Fighter> order = new List<Fighter>(fighters);
        order.Sort((a, b) => a.Speed != b.Speed ? b.Speed - a.Speed : a.Snap.iuidBatHero - b.Snap.iuidBatHero);
        Func<int, bool> alive = camp => fighters.Exists(f => f.Snap.ccampUid == camp && f.Hp > 0);
        for (int round = 1; round <= 20 && alive(0) && alive(1); round++)
        {
            log.astbatOrder.Add(new BatOrder { ceLogType = (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_ROUND, unindex = (ushort)log.astround.Count });
            log.astround.Add(new BatLogRound { cid = (sbyte)round });
            foreach (Fighter attacker in order)
            {
                Fighter target = fighters.Find(f => f.Snap.ccampUid != attacker.Snap.ccampUid && f.Hp > 0);
                if (attacker.Hp <= 0 || target == null)
                {
                    continue;
                }
                sbyte uid = (sbyte)attacker.Snap.iuidBatHero;
                target.Hp = Math.Max(0, target.Hp - Math.Max(1, attacker.Attack - target.Defence / 2));
                log.astbatOrder.Add(new BatOrder { ceLogType = (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_HeroAction, unindex = (ushort)log.astheroAction.Count });
                log.astheroAction.Add(new BatHeroAction { cuidHero = uid });
                BatLogAffected hit = new BatLogAffected { cuidHero = (sbyte)target.Snap.iuidBatHero };
                hit.astheroProEdit.Add(new BatLogHeroProEdit { cuidHero = hit.cuidHero, ceProID = 0, ivalue = target.Hp });
                hit.iheroProEditRef = 1;
                BatLogBuffTigger strike = new BatLogBuffTigger { unuidBuff = (ushort)(log.astbuffTigger.Count + 1), icfgID = StrikeBuff, cfatherHero = uid, ccarrierHero = uid, ctriggerHero = uid, cround = (sbyte)round };
                strike.astaffectedList.Add(hit);
                strike.iaffectedListRef = 1;
                log.astbatOrder.Add(new BatOrder { ceLogType = (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_BuffTigger, unindex = (ushort)log.astbuffTigger.Count });
                log.astbuffTigger.Add(strike);
            }
        }
        data.cwinCampUid = (sbyte)(alive(0) && !alive(1) ? 0 : 1);
        return log;
    }

    private static void AddTroopFighters(List<Fighter> fighters, RoleState role, TroopsInfo troop, int camp)
    {
        for (int slot = 0; slot < troop.aiUidHero.Count; slot++)
        {
            HeroInfo hero = role.Heroes.Find(h => h.iUidHero == troop.aiUidHero[slot]);
            if (hero != null)
            {
                fighters.Add(NewFighter(fighters.Count + 1, hero.iCfgID, hero.iLevel, camp, slot, hero.iHP));
                fighters[fighters.Count - 1].Snap.imasterUid = (int)role.Uid;
            }
        }
    }

    [MsgHandler(353)]
    private void OnDungeonPatrol(ClientSession session, CSMsg req)
    {
        CSDungeonsPatrolReq body = req.stBody.stDungeonsPatrolReq;
        TroopsInfo troop = PveTroop(session, body.iUidTroops, "patrol of level " + body.iUidDungeons);
        if (troop == null)
        {
            return;
        }
        if (body.iUidDungeons > session.Role.CompleteGateID || troop.ieState != (int)TroopState.Free)
        {
            Refuse(session, session.Role, 201301, "patrol of level " + body.iUidDungeons);
            return;
        }
        troop.ieState = PatrolState;
        troop.iGateID = body.iUidDungeons;
        troop.uiTimeStart = Now();
        CSMsg rsp = NewReply(req);
        rsp.stBody.stDungeonsPatrolRsp.uiTimeStart = troop.uiTimeStart;
        Log("troop " + troop.iUidTroops + " patrols level " + troop.iGateID);
        session.Send(rsp);
    }

    [MsgHandler(355)]
    private void OnDungeonPatrolComplete(ClientSession session, CSMsg req)
    {
        TroopsInfo troop = session.Role.Troops.Find(t => t.iUidTroops == req.stBody.stDungeonsPatrolCompleteRep.iUidTroops);
        ResHeroPveLevel level = troop == null ? null : TableLoader.Instance.GetEntry<ResHeroPveLevelList>(troop.iGateID) as ResHeroPveLevel;
        if (level == null || troop.ieState != PatrolState || Now() < troop.uiTimeStart + level.Time)
        {
            Refuse(session, session.Role, TextOnPatrol, "patrol complete of troop " + req.stBody.stDungeonsPatrolCompleteRep.iUidTroops);
            return;
        }
        troop.ieState = PatrolCompleteState;
        Log("troop " + troop.iUidTroops + " completed its patrol");
        session.Send(NewReply(req));
    }

    [MsgHandler(357)]
    private void OnDungeonBox(ClientSession session, CSMsg req)
    {
        TroopsInfo troop = session.Role.Troops.Find(t => t.iUidTroops == req.stBody.stDungeonsGetBoxReq.iUidTroops);
        ResHeroPveLevel level = troop == null ? null : TableLoader.Instance.GetEntry<ResHeroPveLevelList>(troop.iGateID) as ResHeroPveLevel;
        // The client ends a patrol with its own countdown (nothing sends 355): one whose time has passed is complete too.
        if (level == null || troop.ieState != PatrolCompleteState && (troop.ieState != PatrolState || Now() < troop.uiTimeStart + level.Time))
        {
            Refuse(session, session.Role, TextOnPatrol, "box of troop " + req.stBody.stDungeonsGetBoxReq.iUidTroops);
            return;
        }
        CSMsg rsp = NewReply(req);
        GiveDrops(session, level, rsp.stBody.stDungeonsGetBoxRsp.stRewardGoods);
        troop.ieState = (int)TroopState.Free;
        session.Send(rsp);
    }

    private void GiveDrops(ClientSession session, ResHeroPveLevel level, BackPacketMgr rewards)
    {
        foreach (ResPveIdNum drop in level.DropItem)
        {
            AddGood(session, session.Role, drop.Id, drop.Num);
            rewards.astObjGoodList.Add(new GoodInfo { iUidGood = drop.Id, iCfgID = drop.Id, iCount = drop.Num });
        }
        Log("level " + level.ID + " drops given: " + level.DropItem.Count);
    }

    private void PushCompleteGate(ClientSession session, RoleState role)
    {
        CSMsg msg = NewMsg(CSMsgID.CSMsgID_UpdateObjRoleNotif, role.Uid);
        ProRole pro = new ProRole { iUidRole = (int)role.Uid };
        AddPro(pro.stProList, (int)ENUMPROPERTY.EPRO_ROLE_COMPLETEGATEID, role.CompleteGateID);
        msg.stBody.stUpdateObjRoleRsp.astRoles.Add(pro);
        msg.stBody.stUpdateObjRoleRsp.iRolesRef = 1;
        session.Send(msg);
    }

    /// <summary>The packed log, zlib-compressed as ResourceManager.Decompress reads it.</summary>
    private static List<sbyte> Compress(BattleLogSnapshoot log)
    {
        byte[] buffer = new byte[1 << 20];
        DrWriteBuf writer = new DrWriteBuf(buffer, buffer.Length);
        log.pack(writer);
        MemoryStream packed = new MemoryStream();
        using (ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Optimal))
        {
            zlib.Write(buffer, 0, writer.GetUsedSize());
        }
        List<sbyte> result = new List<sbyte>();
        foreach (byte b in packed.ToArray())
        {
            result.Add((sbyte)b);
        }
        return result;
    }
}
