/*
 * A player troop model. It keeps its heroes both as a list and as a position-to-hero map, runs a
 * patrol state machine, and derives team totals from the heroes. The machine cycles from Free to
 * Patrol to PatrolComplete and back to Free. Entering Patrol registers a CountdownSys countdown
 * whose completion fires FinishPatrol, and Dispose unregisters it. The add and remove methods
 * update the list and the map together, while the position-less AddHero re-sorts by SequenceId and
 * renumbers every position. MapState is fed from attribute updates through OnUpdateInt.
 */
using System;
using System.Collections.Generic;
using zenrelin;
using SkyWarProto;
using UnityEngine;
/// <summary>
/// 玩家队伍
/// </summary>
public class Troop : BaseDrivenDataModel, IDisposable
{
    #region Data

    private string m_name;
    #endregion

    /// <summary>
    /// The attribute key whose integer updates are mirrored into MapState by OnUpdateInt.
    /// </summary>
    private const int ATTR_MAP_STATE = 7008;

    //最开始时给玩家一些默认队伍名称
    private static Dictionary<int, string> DEFAULT_TROOP_NAME_DICT = null;

    public int UID { get; set; }
    /// <summary>
    /// An unset or empty name falls back to the default name for this troop's UID.
    /// </summary>
    public string Name
    {
        get
        {
            if (string.IsNullOrEmpty(m_name))
            {
                return GetDefaultTroopName(this.UID);
            }
            return m_name;
        }

        set
        {
            m_name = value;
        }
    }

    /// <summary>
    /// Each hero in m_heroes is expected to have exactly one entry in m_pos2heroMap; every add and
    /// remove path changes both collections.
    /// </summary>
    private List<Hero> m_heroes;
    private Dictionary<int, Hero> m_pos2heroMap;
    public int MemberCount { get { return m_heroes.Count; } }

    private StateMachine<TroopState, TroopEvent> m_fsm;

    public int LevelId { get; set; }
    /// <summary>
    /// Used with TimerSys's current time and the level's duration to work out how much patrol time
    /// is left.
    /// </summary>
    public UInt32 LevelStartTime { get; set; }

    public TroopState State {  get { return m_fsm.CurrentStateId; } }

    public MapTroopState MapState { get; set; }

    /// <summary>
    /// Non-null only while a patrol countdown is registered; it is cleared when the countdown
    /// completes or replaced when Patrol is entered again.
    /// </summary>
    public CountDown PatrolCountDown { get; private set; }

    public Troop()
    {
        this.m_heroes = new List<Hero>();
        m_pos2heroMap = new Dictionary<int, Hero>();
        // The state machine is set up and started here, so every new troop begins in Free.
        SetupFSM();
    }

    public override void InitFromAttributes()
    {
    }

    public void Dispose()
    {
        // Unregisters any pending patrol countdown with CountdownSys before the hero collections
        // are emptied.
        if (PatrolCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(PatrolCountDown);
        }

        Debug.Log("troop dispose");
        m_heroes.Clear();
        m_pos2heroMap.Clear();
    }

    #region FSM
    public void FireEvent(TroopEvent evt)
    {
        m_fsm.Fire(evt);
    }

    private void SetupFSM()
    {
        m_fsm = new StateMachine<TroopState, TroopEvent>();

        // Each state accepts one event, and together they form a single cycle: StartPatrol moves
        // Free to Patrol, FinishPatrol moves Patrol to PatrolComplete, and GetReward moves
        // PatrolComplete back to Free.
        m_fsm.In(TroopState.Free)
            .ExecuteOnEnter(OnEnterFreeState)
            .On(TroopEvent.StartPatrol).GoTo(TroopState.Patrol);

        m_fsm.In(TroopState.Patrol)
            .ExecuteOnEnter(OnEnterPatrolState)
            .On(TroopEvent.FinishPatrol).GoTo(TroopState.PatrolComplete);

        m_fsm.In(TroopState.PatrolComplete)
            .ExecuteOnEnter(OnEnterPatrolCompletedState)
            .On(TroopEvent.GetReward).GoTo(TroopState.Free);

        // The state machine is initialized, started and executed in that order to enter Free.
        m_fsm.Initialize(TroopState.Free);
        m_fsm.Start();
        m_fsm.Execute();
    }

    private void OnEnterFreeState()
    {
    }

    private void OnEnterPatrolState()
    {
        //开始巡逻倒计时
        ResHeroPveLevel level = TCoreSystem<PveLevelSys>.Instance.GetLevel(this.LevelId);

        UInt32 now = TCoreSystem<TimerSys>.Instance.GetCurrentDateTime();
        // For example, a level Time of 600 with LevelStartTime 1000 and a current time of 1150
        // leaves 600 - 150 = 450 seconds, so a troop restored mid-patrol only counts down what
        // remains.
        int remainTime = level.Time - (int)(now - LevelStartTime);

        // Unregistering any earlier countdown keeps a second entry into Patrol from leaving two
        // countdowns that both fire FinishPatrol.
        if (PatrolCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(PatrolCountDown);
        }

        Debug.Log("patrol left time:" + remainTime);
        PatrolCountDown = TCoreSystem<CountdownSys>.Instance.Register(remainTime, 1);
        PatrolCountDown.onComplete += OnPatrolCompleted;

        // TotalTime is set to the full level duration while the countdown itself runs only the
        // remainder, so progress can be measured against the whole patrol.
        PatrolCountDown.TotalTime = level.Time;

        TroopStartPatrolEvent evt = GameEvents.Get<TroopStartPatrolEvent>();
        evt.TheTroop = this;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    private void OnEnterPatrolCompletedState()
    {
    }

    //巡逻结束
    private void OnPatrolCompleted(object context)
    {
        // The reference is cleared before the transition, so a later Dispose or Patrol entry does
        // not unregister a countdown that has already finished.
        this.PatrolCountDown = null;
        FireEvent(TroopEvent.FinishPatrol);
    }
    #endregion

    #region Hero
    public List<Hero> GetHeroes()
    {
        return m_heroes;
    }

    /// <summary>
    /// 向队伍，指定的位置中添加(替换)英雄
    /// </summary>
    /// <param name="h"></param>
    /// <param name="pos"></param>
    public void AddOrReplaceHero(Hero h, int pos)
    {
        Hero heroAtPos = null;
        // A hero already placed at another slot is refused. If the hero is already at this same
        // slot, it is removed below and then added back at that slot.
        if (ContainsHero(h) && GetHeroPos(h) != pos)
        {
            Debug.LogError("Hero existed in troop");
            return;
        }

        // Whatever hero occupies the slot is evicted from both the list and the map, so AddHero
        // finds the slot free.
        if(m_pos2heroMap.TryGetValue(pos, out heroAtPos))
        {
            m_heroes.Remove(heroAtPos);
            m_pos2heroMap.Remove(pos);
        }

        AddHero(h, pos);
    }

    /// <summary>
    /// 根据指定位置，向队伍中添加英雄
    /// </summary>
    /// <param name="h"></param>
    /// <param name="pos"></param>
    public void AddHero(Hero h, int pos)
    {
        // This variant never replaces anything: a duplicate hero or an occupied slot is logged and
        // ignored.
        if (m_heroes.Contains(h))
        {
            Debug.LogError("Hero existed in troop");
            return;
        }

        if(m_pos2heroMap.ContainsKey(pos))
        {
            Debug.LogError("already a hero existed in troop pos:" + pos);
            return;
        }

        m_heroes.Add(h);
        m_pos2heroMap.Add(pos, h);
    }

    
    /// <summary>
    /// Appends a hero without choosing a slot. Because of the sort, every hero's position becomes
    /// its rank by SequenceId; for example, heroes held at slots 0 and 3 move to slots 0 and 1 or
    /// slots 0 and 2.
    /// </summary>
    public void AddHero(Hero h)
    {
        if (m_heroes.Contains(h))
        {
            Debug.LogError("Hero existed in troop");
            return;
        }
        
        m_heroes.Add(h);
        // Any hero already keyed at that index is remapped by the sort below.
        m_pos2heroMap[m_heroes.Count - 1] = h;
        
        SortHeroBySequenceId();
    }

    /// <summary>
    /// 在队伍中移除英雄
    /// </summary>
    /// <param name="h"></param>
    public void RemoveHero(Hero h)
    {
        if (!ContainsHero(h))
        {
            return;
        }

        // The slot is looked up before the list removal, while the hero can still be found in the
        // map.
        m_pos2heroMap.Remove(GetHeroPos(h));
        m_heroes.Remove(h);
    }

    private void SortHeroBySequenceId()
    {
        // The comparison subtracts SequenceId values, so heroes are ordered by ascending
        // SequenceId.
        m_heroes.Sort((x, y) =>
        {
            var xConfig = x.m_id_cfg;
            var yConfig = y.m_id_cfg;
            return xConfig.SequenceId - yConfig.SequenceId;
        });

        // Position keys are rewritten as 0..n-1 in sorted order; older keys are dropped.
        m_pos2heroMap.Clear();
        for(int i = 0; i < m_heroes.Count; i++)
        {
            m_pos2heroMap[i] = m_heroes[i];
        }
    }
    #endregion

    /// <summary>
    /// 获取指定英雄在队伍中的位置
    /// </summary>
    /// <param name="h"></param>
    /// <returns></returns>
    public int GetHeroPos(Hero h)
    {
        // A linear scan of the map by reference; it returns -1 when the hero has no slot.
        foreach(KeyValuePair<int, Hero> kv in m_pos2heroMap)
        {
            if(kv.Value == h)
            {
                return kv.Key;
            }
        }
        return -1;
    }

    public int GetEmptyPos()
    {
        // Returns the lowest slot below the configured troop size that has no hero, or -1 when
        // every slot is taken.
        for(int i = 0, count = ConstantData.GetValue(10204); i < count; i++)
        {
            if(!m_pos2heroMap.ContainsKey(i))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 是否包含指定英雄
    /// </summary>
    /// <param name="h"></param>
    /// <returns></returns>
    public bool ContainsHero(Hero h)
    {
        return m_heroes.Contains(h);
    }

    /// <summary>
    /// 获取指定位置的英雄
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Hero GetHeroAtPos(int pos)
    {
        Hero h = null;
        m_pos2heroMap.TryGetValue(pos, out h);
        return h;
    }

    /// <summary>
    /// 获取队员状态
    /// </summary>
    /// <returns></returns>
    public TroopMemberState GetMemberState()
    {
        // Wounded outranks Tired. The loop stops at the first wounded hero, while a tired hero
        // only sets Tired and the scan continues, so one tired hero plus one wounded hero gives
        // Wounded.
        var s = TroopMemberState.Normal;
        for (int i = 0; i < this.m_heroes.Count; ++i)
        {
            Hero h = this.m_heroes[i];
            if (h.IsTired)
            {
                s = TroopMemberState.Tired;
            }

            if (h.IsWounded)
            {
                s = TroopMemberState.Wounded;
                break;
            }
        }
        return s;
    }

    /// <summary>
    /// 获取团队体力值
    /// </summary>
    /// <returns></returns>
    public int GetTroopVIT()
    {
        // This is the lowest VIT among the heroes, capped at 100. An empty troop yields 100.
        int min = 100;
        for(int i = 0; i < m_heroes.Count; i++)
        {
            var hero = m_heroes[i];
            if(hero.VIT < min)
            {
                min = hero.VIT;
            }
        }
        return min;
    }

    /// <summary>
    /// 获取队伍领袖
    /// </summary>
    /// <returns></returns>
    public Hero GetLeader()
    {
        // Picks the hero with the highest CE. On a tie the earlier hero in list order is kept, and
        // an empty troop yields null.
        Hero leader = null;
        for (int i = 0; i < m_heroes.Count; i++)
        {
            Hero h = m_heroes[i];
            if (leader == null || h.GetCE() > leader.GetCE())
            {
                leader = h;
            }  
        }
        return leader;
    }

    /// <summary>
    /// 获取团队总血量(最大)
    /// </summary>
    /// <returns></returns>
    public int GetTotalHp()
    {
        int t = 0;
        for (int i = 0; i < m_heroes.Count; i++)
        {
            Hero h = m_heroes[i];
            // Sums each hero's total attribute Health, whereas GetCurrentTotalHp sums the current
            // HP values.
            t += h.m_hero_attr.m_total_value.Health;
        }
        return t;
    }

    /// <summary>
    /// 获取团队当前血量(不考虑战损和疲劳)
    /// </summary>
    /// <returns></returns>
    public int GetCurrentTotalHp()
    {
        int t = 0;
        for(int i = 0; i < m_heroes.Count; i++)
        {
            Hero h = m_heroes[i];
            t += h.HP;
        }
        return t;
    }

    /// <summary>
    /// 获取团队总战力
    /// </summary>
    /// <returns></returns>
    public int GetTotalCE()
    {
        int t = 0;
        for(int i = 0; i < m_heroes.Count; i++)
        {
            Hero h = m_heroes[i];
            t += h.GetCE();
        }
        return t;
    }
   
    /// <summary>
    /// 获取小队 buf
    /// </summary>
    /// <returns></returns>
    public int GetBuffProp()
    {
        // Adds up the Properties value of every combination HeroCombineSys reports as triggered
        // for this troop, and returns 0 when it reports null.
        List<ResHeroCombine> listBuflist = TCoreSystem<HeroCombineSys>.Instance.GetTriggeredCombinations(this);
        if(listBuflist == null)
        {
            return 0;
        }

        int num = 0;
        for (int i = 0; i < listBuflist.Count; i++)
        {
            num += listBuflist[i].Properties;
        }
        return num;
    }

    public static string GetDefaultTroopName(int uid)
    {
        // The name table is built once, on first use, with UIDs 0 to 4; any other UID gets the
        // literal "Troop".
        if (DEFAULT_TROOP_NAME_DICT == null)
        {
            DEFAULT_TROOP_NAME_DICT = new Dictionary<int, string>();
            DEFAULT_TROOP_NAME_DICT.Add(0, TextData.GetText(201018));
            DEFAULT_TROOP_NAME_DICT.Add(1, TextData.GetText(201019));
            DEFAULT_TROOP_NAME_DICT.Add(2, TextData.GetText(201020));
            DEFAULT_TROOP_NAME_DICT.Add(3, TextData.GetText(201021));
            DEFAULT_TROOP_NAME_DICT.Add(4, TextData.GetText(201022));
        }

        string name;
        if (!DEFAULT_TROOP_NAME_DICT.TryGetValue(uid, out name))
        {
            name = "Troop";
        }
        return name;
    }

    public int GetMemberCount()
    {
        return m_heroes.Count;
    }

    public int GetSpeed()
    {
        // A troop moves at its slowest hero's speed. Without the empty check, the int.MaxValue
        // seed would be returned for an empty troop.
        if (GetMemberCount() == 0)
            return 0;

        int minSpeed = int.MaxValue;

        for (int i = 0; i < m_heroes.Count; i++)
        {
            Hero h = m_heroes[i];
            if (h.m_hero_attr.m_total_value.Speed < minSpeed)
            {
                minSpeed = h.m_hero_attr.m_total_value.Speed;
            }
        }
        return minSpeed;
    }

    public int GetLoads(bool isGold = false)
    {
        int total = 0;
        for (int i = 0; i < m_heroes.Count; i++)
        {
            Hero h = m_heroes[i];
            // Sums the loads of all heroes, passing isGold through to each hero.
            total += h.GetLoads(isGold);
        }
        return total;
    }

    public override void OnUpdateInt(int key, int val)
    {
        // The base handling runs first, and then only the map-state key is converted into
        // MapState.
        base.OnUpdateInt(key, val);
        if (key == ATTR_MAP_STATE)
        {
            this.MapState = (MapTroopState)val;
            Debug.Log("BMState change to :" + this.MapState);
        }
    }
}
