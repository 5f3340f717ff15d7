/*
 * Counts a troop's heroes per race and per home, and matches those counts against hero-combine
 * config rows to find which combinations the troop triggers. A calculator first hands each config
 * row to every trigger that answers to its type through OnInitConfig. It then calls OnAddHero once
 * per hero and asks GetHeroCombines for the matches. Clean wipes the counts but keeps the loaded
 * config, so the same trigger serves one troop after another.
 */
using System.Collections.Generic;
using zenrelin;
using UnityEngine;

/// <summary>
/// 英雄组合的检查触发器
/// </summary>
internal abstract class BaseCombinationTrigger
{
    /// <summary>
    /// Back-reference to the calculator that built this trigger, set once on construction.
    /// </summary>
    protected HeroCombinationCalculator Calculator;

    public BaseCombinationTrigger(HeroCombinationCalculator calculator)
    {
        this.Calculator = calculator;   
    }

    /// <summary>
    /// The calculator sends config rows and type queries only to triggers that return true here.
    /// </summary>
    public abstract bool IsResponseToType(CombineType type);
    /// <summary>
    /// Must drop per-troop state only, because the calculator calls it before each new troop and
    /// still needs the config that OnInitConfig loaded.
    /// </summary>
    public abstract void Clean();
    public abstract void OnInitConfig(ResHeroCombine combine);

    public abstract void OnAddHero(Hero hero);

    public virtual void OnRemoveHero(Hero hero)
    {
    }

    /// <summary>
    /// Returns the config rows that the current counts match; a trigger may return null when it has
    /// nothing to match, and callers must check for that.
    /// </summary>
    public abstract List<ResHeroCombine> GetHeroCombines();
}

/// <summary>
/// 种族数组合的组合触发器
/// </summary>
internal abstract class MemberCountCominationTrigger : BaseCombinationTrigger
{
    /// <summary>
    /// Hero count per race or per home value, keyed by the int the subclass passes to Increase; it
    /// stays null until the first hero is added.
    /// </summary>
    protected Dictionary<int, int> m_type2countMap;

    public MemberCountCominationTrigger(HeroCombinationCalculator c) : base(c)
    {
    }

    protected virtual void Increase(int type)
    {
        if (m_type2countMap == null)
        {
            m_type2countMap = new Dictionary<int, int>();
        }
        int count = 0;
        // TryGetValue leaves count at 0 for a new key, so the first hero of a type stores 1; e.g.
        // heroes of race 3, 3 and 5 give {3:2, 5:1}.
        m_type2countMap.TryGetValue(type, out count);
        ++count;
        m_type2countMap[type] = count;
    }

    public override void Clean()
    {
        if (m_type2countMap != null)
        {
            // Clears the map instead of dropping it, so the same dictionary is reused for the next
            // troop.
            m_type2countMap.Clear();
        }
    }
}

/// <summary>
/// 同一种族的组合cfg存储结构
/// </summary>
internal class SameRaceCombinationTrigger : MemberCountCominationTrigger
{
    // <种族, <小队数目, 组合样式>>
    public Dictionary<int, Dictionary<int, ResHeroCombine>> m_race2countCombineMap;

    public SameRaceCombinationTrigger(HeroCombinationCalculator c) : base(c)
    {
    }

    public override bool IsResponseToType(CombineType type)
    {
        return type == CombineType.SameRace;
    }

    public override void OnInitConfig(ResHeroCombine combine)
    {
        Debug.Log("init same race combination config:" + combine.ID);
        if (m_race2countCombineMap == null)
        {
            m_race2countCombineMap = new Dictionary<int, Dictionary<int, ResHeroCombine>>();
        }
        Dictionary<int, ResHeroCombine> dict = null;
        // Parameter[0] is the race and Parameter[1] the exact hero count that triggers this row; a
        // row with fewer than two parameters throws here.
        int race = combine.Parameter[0];
        if (!m_race2countCombineMap.TryGetValue(race, out dict))
        {
            dict = new Dictionary<int, ResHeroCombine>();
            m_race2countCombineMap.Add(race, dict);
        }
        int raceCountType = combine.Parameter[1];
        // A second row for the same race and count is logged and skipped, so the first loaded row
        // wins.
        if (dict.ContainsKey(raceCountType))
        {
            Debug.LogError("race config already exist in dict");
            return;
        }
        dict.Add(raceCountType, combine);
    }

    public override void OnAddHero(Hero hero)
    {
        // Counts by the hero config's Race; each trigger has its own count map, so race and home
        // counts never mix.
        Increase(hero.m_id_cfg.Race);
    }

    /// <summary>
    /// Matches exact counts only. For example, if rows exist for counts 2 and 3 and there are 4
    /// heroes of that race, nothing triggers. If no race row was loaded, nothing triggers
    /// either.
    /// </summary>
    public override List<ResHeroCombine> GetHeroCombines()
    {
        // Null rather than an empty list when no hero was counted or no race row was loaded; the
        // calculator skips null results.
        if (m_type2countMap == null || m_race2countCombineMap == null)
            return null;
        List<ResHeroCombine> list = new List<ResHeroCombine>();
        // Each counted race adds at most one row, because its count is looked up as an exact key;
        // e.g. with rows for 2 and 3, three heroes of that race return only the count-3 row.
        foreach (var pair in m_type2countMap)
        {
            int race = pair.Key;
            int memberCount = pair.Value;
            Dictionary<int, ResHeroCombine> dict = null;
            if (m_race2countCombineMap.TryGetValue(race, out dict))
            {
                ResHeroCombine ret = null;
                if (dict.TryGetValue(memberCount, out ret))
                {
                    list.Add(ret);
                }
            }
        }
        return list;
    }

}

/// <summary>
/// 同出生地的组合cfg存储结构
/// </summary>
internal class SameHomeCombinationTrigger : MemberCountCominationTrigger
{
    public Dictionary<int, Dictionary<int, ResHeroCombine>> m_home2countCombineMap;

    public SameHomeCombinationTrigger(HeroCombinationCalculator c) : base(c)
    {
    }

    public override bool IsResponseToType(CombineType type)
    {
        return type == CombineType.SameHome;
    }

    public override void OnInitConfig(ResHeroCombine combine)
    {
        if (m_home2countCombineMap == null)
        {
            m_home2countCombineMap = new Dictionary<int, Dictionary<int, ResHeroCombine>>();
        }
        Dictionary<int, ResHeroCombine> dict = null;
        // Same layout as the race rows: Parameter[0] is the home value and Parameter[1] the exact
        // count, and a duplicate is logged while the first row is kept.
        int home = combine.Parameter[0];
        if (!m_home2countCombineMap.TryGetValue(home, out dict))
        {
            dict = new Dictionary<int, ResHeroCombine>();
            m_home2countCombineMap.Add(home, dict);
        }
        int homeCountType = combine.Parameter[1];
        if (dict.ContainsKey(homeCountType))
        {
            Debug.LogError("same home count already exist!");
            return;
        }
        dict.Add(homeCountType, combine);
    }

    public override void OnAddHero(Hero hero)
    {
        // Counts by the hero config's Home value in this trigger's own map.
        Increase(hero.m_id_cfg.Home);
    }

    /// <summary>
    /// As with race, only an exact count match triggers, and nothing triggers if no home rows
    /// were loaded.
    /// </summary>
    public override List<ResHeroCombine> GetHeroCombines()
    {
        if (m_type2countMap == null || m_home2countCombineMap == null)
            return null;
        List<ResHeroCombine> list = new List<ResHeroCombine>();
        foreach (var pair in m_type2countMap)
        {
            int home = pair.Key;
            int memberCount = pair.Value;
            Dictionary<int, ResHeroCombine> dict = null;
            if (m_home2countCombineMap.TryGetValue(home, out dict))
            {
                ResHeroCombine ret = null;
                if (dict.TryGetValue(memberCount, out ret))
                {
                    list.Add(ret);
                }
            }
        }
        return list;
    }
}
