/*
 * Keeps the player's troops and the tracked world-map troops, each held in a driven data manager.
 * InitWithData rebuilds the troop list from a server snapshot, linking heroes through HeroSys.
 * Hero edits change the troops locally, mark them dirty, then send a single edit request (message
 * 301) carrying every dirty troop, and the dirty set is cleared before the reply arrives. Renames
 * (message 303) change the local name only after the server succeeds. InitTrackTroopData reloads
 * tracked troops from the world map server (message 469), and each add, update or remove publishes
 * UpdateTrackTroopState.
 */
using System;
using System.IO;
using System.Collections.Generic;

using GenericPool;
using SkyWarProto;
using zenrelin;


/// <summary>
/// 部队系统：
/// - 部队数据管理
/// </summary>
[RegisterSystem(typeof(TroopSys))]
public class TroopSys : TCoreSystem<TroopSys>
{

    /// <summary>
    /// Fetched in InitWithData; every troop lookup in this class depends on it, so InitWithData
    /// must run first.
    /// </summary>
    private TroopDataMgr m_dataMgr;
    /// <summary>
    /// Fetched, and its add, update and remove handlers subscribed, only on the first
    /// InitTrackTroopData call.
    /// </summary>
    private TrackTroopDataMgr m_trackTroopDataMgr;
    /// <summary>
    /// Troops whose slots changed locally since the last edit request. Each request sends every
    /// troop in this set, not only the troop touched by the latest call, and then clears it.
    /// </summary>
    private HashSet<Troop> m_dirtyTroops = new HashSet<Troop>();

    public void InitWithData(SkyWarProto.TroopsMgr data)
    {
        // The manager is fetched once, but it is cleared on every call, so a repeated init
        // replaces the troops rather than adding to them.
        if (m_dataMgr == null)
        {
            m_dataMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<TroopDataMgr>(7);
        }

        m_dataMgr.Clear();
        UnityEngine.Debug.Log("troop m_dataMgr init, hash:" + m_dataMgr.GetHashCode());

        var list = data.astTroopsList;
        foreach (var item in list)
        {
            var troop = m_dataMgr.Create(item.iUidTroops);
            troop.UID = item.iUidTroops;
            troop.Name = item.szName;
            troop.LevelId = item.iGateID;
            // ieState 2 and 3 both fire StartPatrol; only 2 keeps the server's start time, and 3
            // stores 0.
            if(item.ieState == 2)
            {
                troop.LevelStartTime = item.uiTimeStart;
                troop.FireEvent(TroopEvent.StartPatrol);
            }
            else if(item.ieState == 3)
            {
                troop.LevelStartTime = 0;
                troop.FireEvent(TroopEvent.StartPatrol);
            }


            var heroList = item.aiUidHero;
            // Index i is the slot number, so heroes keep their server positions. A uid of 0 marks
            // an empty slot and is skipped, and a hero that HeroSys does not know is logged and
            // leaves its slot empty, so HeroSys must be loaded before this runs.
            for (int i = 0; i < heroList.Count; i++)
            {
                var heroId = heroList[i];
                if (heroId == 0)
                {
                    continue;
                }
                var hero = TCoreSystem<HeroSys>.Instance.GetHeroWithUID(heroId);
                if (hero == null || hero.data == null)
                {
                    UnityEngine.Debug.LogError("cannot find hero with uid:" + heroId);
                }
                else
                {
                    troop.AddHero(hero.data, i);
                }
            }

            troop.MapState = (MapTroopState)item.ieBMState;

            UnityEngine.Debug.Log("troop add:" + troop.Id);

            m_dataMgr.Add(troop);
        }
    }

    public List<Troop> GetTroops()
    {
        UnityEngine.Debug.Log("troop m_dataMgr hash:" + m_dataMgr.GetHashCode());
        var list = m_dataMgr.GetList(true);
        UnityEngine.Debug.Log("GetTroopList, list count:" + list.Count);
        return list;
    }

    /// <summary>
    /// Keeps only troops with at least one member, in the manager's order.
    /// </summary>
    public List<Troop> GetNotEmptyTroops()
    {
        var list = this.GetTroops();
        var results = new List<Troop>();
        for (int i = 0; i < list.Count; i++)
        {
            var troop = list[i];
            if(troop.GetMemberCount() > 0)
            {
                results.Add(troop);
            }
        }
        return results;
    }

    public Troop GetTroop(int uid)
    {
        return m_dataMgr.Get(uid);
    }

    public int GetCurrentMaxMember()
    {
        return 6;
    }

    public int GetCurrentMaxTroop()
    {
        // The troop limit comes from the ResBuildingCAOC row for the command center's current
        // level; a missing row logs an error and allows 1 troop.
        Building bld = TCoreSystem<BuildingSys>.Instance.GetCommandCenter();
        var curLv = bld.Info.Level;
        var cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingCAOCList>(curLv) as ResBuildingCAOC;
        if(cfg == null)
        {
            UnityEngine.Debug.LogError("cannot get lv cfg");
            return 1;
        }
        return cfg.TroopsNum;
    }

    public int GetSystemMaxTroop()
    {
        // Takes TroopsNum from the last table row, or 5 when the table is missing or empty.
        var list = TCoreSystem<TableLoader>.Instance.GetTableList<ResBuildingCAOCList>() as List<ResBuildingCAOC>;
        if(list == null || list.Count == 0)
        {
            UnityEngine.Debug.LogError("config BuildingCAOC is empty, use 5 as sysMaxTroop");
            return 5;
        }
        return list[list.Count - 1].TroopsNum;
    }

    public void AdjustHeroToTroop(Hero hero, int troopId, int troopPos, System.Action<bool, string> callback = null)
    {
        var toTroop = this.GetTroop(troopId);
        var fromTroop = GetTroopThatHeroBelongsTo(hero);
        // Moving a hero to the slot it already holds is a no-op, and no request is sent.
        if (fromTroop == toTroop && fromTroop.GetHeroPos(hero) == troopPos)
        {
            return;
        }

        if(fromTroop != null)
        {
            // The hero is removed from its old troop first so that it never sits in two troops.
            // Both troops are marked dirty and go out in the same request.
            fromTroop.RemoveHero(hero);
            SetTroopDirty(fromTroop);
        }

        toTroop.AddOrReplaceHero(hero, troopPos);
        SetTroopDirty(toTroop);
        RequestUpdateDirtyTroops(callback);

        // The sound plays as soon as the local change is made, without waiting for the server
        // reply.
        TCoreSystem<AudioSystem>.Instance.PlayHeroTalkSound(hero.m_id_cfg.Name);
    }

    /// <summary>
    /// 将英雄添加进部队
    /// </summary>
    /// <returns>true if hero is moved from another troop, else false.</returns>
    public bool AddHeroToTroop(Hero hero, Troop toTroop, System.Action<bool, string> callback = null)
    {
        // Returns false without sending anything when the hero is already in this troop or the
        // troop has reached GetCurrentMaxMember (6). Otherwise it returns true once the hero is
        // added, whether or not the hero came from another troop.
        var fromTroop = GetTroopThatHeroBelongsTo(hero);
        if(toTroop == fromTroop)
        {
            //同一支部队
            return false;
        }

        if(toTroop.MemberCount >= this.GetCurrentMaxMember())
        {
            //toast:军官席位不足
            return false;
        }

        if (fromTroop != null)
        {
            fromTroop.RemoveHero(hero);
            SetTroopDirty(fromTroop);
        }

        toTroop.AddHero(hero);
        SetTroopDirty(toTroop);
        RequestUpdateDirtyTroops(callback);

        return true;
    }

    private void RequestUpdateDirtyTroops(System.Action<bool, string> callback)
    {
        //send message so to sync date to server
        var req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(301);
        // The dirty set is read and then cleared before sending, so troops edited while this
        // request is in flight go into the next request. The callback only reports the outcome,
        // and local troop changes stay as they are.
        var reqBody = req.stBody.stTroopsEditReq;
        var troopsPositionInfoList = this.GetDirtyTroopsNetData();
        SetTroopClean();
        reqBody.stTroopsPositionMgr.astTroopsPositionList = troopsPositionInfoList;
        reqBody.stTroopsPositionMgr.iTroopsPositionListRef = troopsPositionInfoList.Count;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, delegate (CSMsgResult result, CSMsg rspMsg)
        {
            // Success needs both a delivered reply and nResult 0; any other case reports false
            // with "error".
            if(result == CSMsgResult.Success && rspMsg.stBody.stTroopsEditRsp.nResult == 0)
            {
                if(callback != null)
                {
                    callback(true, null);
                }
            }
            else if(callback != null)
            {
                callback(false, "error");
            }
        }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// 将英雄从部队中移除
    /// </summary>
    public void RemoveHeroInTroop(Hero hero, Troop troop, System.Action<bool, string> callback)
    {
        // Marks the troop dirty and sends the update; any other troops still in the dirty set go
        // out in the same request.
        troop.RemoveHero(hero);
        SetTroopDirty(troop);
        RequestUpdateDirtyTroops(callback);
    }

    /// <summary>
    /// Swap heroes in the same troop
    /// </summary>
    public void SwapHeroesInSameTroop(Hero hero1, Hero hero2, Troop troop, System.Action<bool, string> callback)
    {
        // Both slots are read before either hero is removed, so hero1 at 0 and hero2 at 3 end up
        // with hero1 at 3 and hero2 at 0.
        int hero1Index = troop.GetHeroPos(hero1);
        int hero2Index = troop.GetHeroPos(hero2);
        troop.RemoveHero(hero1);
        troop.RemoveHero(hero2);
        troop.AddHero(hero1, hero2Index);
        troop.AddHero(hero2, hero1Index);
        SetTroopDirty(troop);
        RequestUpdateDirtyTroops(callback);
    }

    /// <summary>
    /// 重命名部队
    /// </summary>
    public void RenameTroop(Troop troop, string newName, System.Action<bool, string> callback)
    {
        //send message so to sync date to server
        var req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(303);
        // The request carries only the troop uid and the new name. troop.Name changes, and
        // TroopNameUpdateEvent is published, only after the server succeeds. On failure the
        // callback gets the result name.
        var reqBody = req.stBody.stTroopsRenameReq;
        reqBody.iUidTroops = troop.UID;
        reqBody.szName = newName;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, delegate (CSMsgResult result, CSMsg rspMsg)
        {
            if (result == CSMsgResult.Success)
            {
                troop.Name = newName;
                var r = GameEvents.Get<TroopNameUpdateEvent>();
                r.theTroop = troop;
                TCoreSystem<EventSys>.Instance.Publish(r);

                if(callback != null)
                {
                    callback(true, null);
                }
            }
            else if(callback != null)
            {
                callback(false, result.ToString());
            }
        }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Each dirty troop is encoded as a fixed list of GetCurrentMaxMember uids, with 0 for an empty
    /// slot. Heroes in slots 0 and 2 give [uid0, 0, uid2, 0, 0, 0], and iUidHeroRef is always that
    /// fixed count.
    /// </summary>
    private List<SkyWarProto.TroopsPositionInfo> GetDirtyTroopsNetData()
    {
        var results = new List<TroopsPositionInfo>();
        var it = m_dirtyTroops.GetEnumerator();
        while(it.MoveNext())
        {
            var itemResult = new TroopsPositionInfo();
            var itemHeroUidList = new List<int>();
            itemResult.aiUidHero = itemHeroUidList;
            var troop = it.Current;
            itemResult.iUidTroops = troop.UID;
            Int16 itemHeroUidListLen = 0;
            for (int posIdx = 0; posIdx < GetCurrentMaxMember(); posIdx++)
            {
                var posNum = posIdx;
                var hero = troop.GetHeroAtPos(posNum);
                if(hero == null)
                {
                    itemHeroUidList.Add(0);
                }
                else
                {
                    itemHeroUidList.Add(hero.m_uid);
                }
                ++itemHeroUidListLen;
            }
            itemResult.iUidHeroRef = itemHeroUidListLen;
            results.Add(itemResult);
        }

        return results;
    }

    private void SetTroopDirty(Troop troop)
    {
        if(!m_dirtyTroops.Contains(troop))
        {
            m_dirtyTroops.Add(troop);
        }
    }

    private void SetTroopClean()
    {
        m_dirtyTroops.Clear();
    }

    /// <summary>
    /// Linear scan in list order that returns the first troop containing the hero, or null when the
    /// hero is in no troop.
    /// </summary>
    public Troop GetTroopThatHeroBelongsTo(Hero hero)
    {
        var list = m_dataMgr.GetList(true);
        for (int i = 0; i < list.Count; i++)
        {
            var troop = list[i];
            if (troop.ContainsHero(hero))
            {
                return troop;
            }
        }
        return null;
    }

    public List<Troop> GetPatrollingOrPatrolCompletedTroops()
    {
        // A null list yields an empty result rather than null.
        var troops = this.GetTroops();
        var results = new List<Troop>();

        if(troops == null)
        {
            return results;
        }

        for(int i = 0; i < troops.Count; i++)
        {
            var troop = troops[i];
            if(troop.State == TroopState.Patrol || troop.State == TroopState.PatrolComplete)
            {
                results.Add(troop);
            }
        }

        return results;
    }

    public int GetPatrolCompletedCount()
    {
        // A null list counts as 0.
        var troops = this.GetTroops();
        var count = 0;

        if(troops == null)
        {
            return 0;
        }

        for(int i = 0; i < troops.Count; i++)
        {
            if(troops[i].State == TroopState.PatrolComplete)
            {
                count++;
            }
        }
        return count;
    }

    public int GetUnlockLevel(int troopNum)
    {
        // Scans the table in order and returns the ID of the first row whose TroopsNum reaches
        // troopNum. If the rows allow 1, 2 and 3 troops, troopNum 3 returns the third row's ID.
        // With no match it logs an error and falls back to 2.
        var list = TCoreSystem<TableLoader>.Instance.GetTableList<ResBuildingCAOCList>() as List<ResBuildingCAOC>;
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (item.TroopsNum >= troopNum)
            {
                return item.ID;
            }
        }

        UnityEngine.Debug.LogError("cannot find CommandCenter level for unlock troop num:" + troopNum);

        //2's default object center level
        return 2;
    }

    public List<Troop> GetEditableTroops()
    {
        var list = this.GetTroops();
        var troopNum = this.GetCurrentMaxTroop();
        var results = new List<Troop>();
        for (int i = 0; i < list.Count; i++)
        {
            var troop = list[i];
            // Only the first GetCurrentMaxTroop troops, by list position, count as unlocked.
            // Troops past that limit appear in neither this list nor GetNotEditableTroops.
            var isEnable = i < troopNum;
            if(troop.State == TroopState.Free)
            {
                if (isEnable)
                {
                    results.Add(troop);
                }
            }
        }
        return results;
    }

    public List<Troop> GetNotEditableTroops()
    {
        var list = this.GetTroops();
        var troopNum = this.GetCurrentMaxTroop();
        var results = new List<Troop>();
        for (int i = 0; i < list.Count; i++)
        {
            var troop = list[i];
            // Returns the unlocked troops that are not Free, the counterpart of GetEditableTroops.
            var isEnable = i < troopNum;
            if(troop.State != TroopState.Free)
            {
                if (isEnable)
                {
                    results.Add(troop);
                }
            }
        }
        return results;
    }

    public List<Hero> GetCompilableHeroes()
    {
        var results = new List<Hero>();
        var allHeroes = TCoreSystem<HeroSys>.Instance.GetHeroList();
        var notEditableTroops = this.GetNotEditableTroops();
        // Heroes in unlocked troops that are not Free are excluded, and every other hero is
        // returned. Dictionary.Add throws if the same hero uid appears in two such troops.
        Dictionary<int, Hero> heroInTroops = new Dictionary<int, Hero>();
        for (int i = 0; i < notEditableTroops.Count; i++)
        {
            var t = notEditableTroops[i];
            var list = t.GetHeroes();
            for (int j = 0; j < list.Count; j++)
            {
                var item = list[j];
                heroInTroops.Add(item.m_uid, item);
            }
        }

        for (int idx = 0; idx < allHeroes.Count; idx++)
        {
            var item = allHeroes[idx];
            if(!heroInTroops.ContainsKey(item.m_uid))
            {
                results.Add(item);
            }
        }

        return results;
    }

    public Hero GetMaxCEHero()
    {
        Hero result = null;
        // Only troop leaders are compared. Because maxCE starts at 0, the result is null when no
        // leader has a CE above 0, and ties keep the earlier troop.
        int maxCE = 0;
        List<Troop> troops = TroopSys.Instance.GetTroops();
        for (int i = 0; i < troops.Count; i++)
        {
            var troop = troops[i];
            Hero leader = troop.GetLeader();
            if (leader != null)
            {
                int heroCE = leader.GetCE();
                if (heroCE > maxCE)
                {
                    maxCE = heroCE;
                    result = leader;
                }
            }
        }

        return result;
    }

    public void InitTrackTroopData()
    {
        // Handlers are subscribed only once, so repeated calls do not publish each event twice.
        if(m_trackTroopDataMgr == null)
        {
            m_trackTroopDataMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<TrackTroopDataMgr>(20);
            m_trackTroopDataMgr.onAddData += OnAddTrackTroopData;
            m_trackTroopDataMgr.onUpdateData += OnUpdateTrackTroopData;
            m_trackTroopDataMgr.onRemoveData += OnRemoveTrackTroopData;
        }

        //初始化
        m_trackTroopDataMgr.Clear();

        {
            var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(469);
            var req = msg.stBody.stBMGetArmyInfoReq;
            // Sends request 469 with troop uid -1. Each returned army becomes a TrackTroop keyed
            // by its troop uid, with its objective and target point set before it is added.
            req.iTroopUid = -1;
            TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, CSMsg rspMsg)
            {
                if (result == CSMsgResult.Success)
                {
                    var list = rspMsg.stBody.stBMGetArmyInfoRsp.astBMArmyList;
                    for (int i = 0; i < list.Count; i++)
                    {
                        var data = m_trackTroopDataMgr.Create(list[i].iUidTroop);
                        data.TroopMapState = (SkyWarProto.ENUMARMYOBJECTIVE)list[i].iEArmyObjective;
                        var point = list[i].stPointTarget;
                        data.SetTargetPosition(point.ix, point.iy);
                        m_trackTroopDataMgr.Add(data);
                    }
                }
            }, this, NetConnectionType.WorldMapServer);
        }
    }

    public List<TrackTroop> GetTrackTroopData()
    {
        var list = m_trackTroopDataMgr.GetList(true);
        return list;
    }

    /// <summary>
    /// All three handlers publish the same UpdateTrackTroopState with no data attached, so
    /// listeners must re-read the list through GetTrackTroopData.
    /// </summary>
    void OnAddTrackTroopData(TrackTroop data)
    {
        {
            var r = GameEvents.Get<UpdateTrackTroopState>();
            TCoreSystem<EventSys>.Instance.Publish(r);
        }
    }

    void OnUpdateTrackTroopData(TrackTroop data)
    {
        {
            var r = GameEvents.Get<UpdateTrackTroopState>();
            TCoreSystem<EventSys>.Instance.Publish(r);
        }
    }

    void OnRemoveTrackTroopData(TrackTroop data)
    {
        {
            var r = GameEvents.Get<UpdateTrackTroopState>();
            TCoreSystem<EventSys>.Instance.Publish(r);
        }
    }
}
