/*
 * Works out which hero-combine config rows a set of heroes triggers by passing every hero to a
 * fixed list of triggers. Init must run first: it builds the race, home and relation triggers,
 * then hands each config row to every trigger that answers to its type. After that, each troop is
 * handled by calling Clean, then AddHero per hero, then a query, and the config is kept from one
 * round to the next.
 */
using System.Collections.Generic;
using zenrelin;
using UnityEngine;

internal class HeroCombinationCalculator
{
    private List<Hero> m_addedHeroes;
    private List<BaseCombinationTrigger> triggerList;

    public HeroCombinationCalculator()
    {
    }

    public List<Hero> AddedHeroes
    {
        get
        {
            return m_addedHeroes;
        }
    }

    public void Clean()
    {
        if (m_addedHeroes != null)
        {
            m_addedHeroes.Clear();
        }
        if (triggerList == null)
            return;
        for (int i = 0; i < triggerList.Count; ++ i)
        {
            var trigger = triggerList[i];
            trigger.Clean();
        }
    }

    public void Init()
    {
        InitTriggers();
        // The triggers must exist before the config is loaded, because InitCfg routes rows through
        // triggerList.
        InitCfg();
    }

    /// <summary>
    /// 初始化各种hero combination trigger
    /// </summary>
    private void InitTriggers()
    {
        triggerList = new List<BaseCombinationTrigger>();
        triggerList.Add(new SameRaceCombinationTrigger(this));
        triggerList.Add(new SameHomeCombinationTrigger(this));
        triggerList.Add(new RelationCombinationTrigger(this));
    }
    /// <summary>
    /// 初始化hero combination表格
    /// </summary>
    private void InitCfg()
    {
        // A row whose type no trigger accepts is dropped, and a row that several triggers accept
        // goes to each of them.
        List<ResHeroCombine> combines = TCoreSystem<TableLoader>.Instance.GetTableList<ResHeroCombineList>() as List<ResHeroCombine>;
        foreach (var c in combines)
        {
            foreach (var trigger in triggerList)
            {
                if (trigger.IsResponseToType((CombineType)c.Type))
                {
                    trigger.OnInitConfig(c);
                }
            }
        }
    }

    /// <summary>
    /// 添加一个Hero进行组合计算
    /// </summary>
    /// <param name="h"></param>
    public void AddHero(Hero h)
    {
        if (m_addedHeroes == null)
        {
            m_addedHeroes = new List<Hero>();
        }
        // Each hero goes to every trigger in list order, and each trigger decides what it counts.
        m_addedHeroes.Add(h);
        for (int i = 0; i < triggerList.Count; ++ i)
        {
            var trigger = triggerList[i];
            trigger.OnAddHero(h); 
        }
    }

    /// <summary>
    /// 获取所有组合样式
    /// </summary>
    public List<ResHeroCombine> GetAllTriggeredCombines()
    {
        List<ResHeroCombine> list = new List<ResHeroCombine>();
        for (int i = 0; i < triggerList.Count; i++)
        {
            var type = triggerList[i];
            List<ResHeroCombine> ret = type.GetHeroCombines();
            // Null results are skipped, so triggers with no counts or no config add nothing.
            if (ret != null)
            {
                list.AddRange(ret);
            }
        }
        return list;
    }

    /// <summary>
    /// Appends to the caller's list instead of returning a new one, and never clears it first, so
    /// the caller decides whether results accumulate.
    /// </summary>
    public void GetTriggeredCombines(CombineType type, List<ResHeroCombine> list)
    {
        for (int i = 0; i < triggerList.Count; ++ i)
        {
            var trigger = triggerList[i];
            if (trigger.IsResponseToType(type))
            {
                List<ResHeroCombine> ret = trigger.GetHeroCombines();
                if (ret != null)
                {
                    list.AddRange(trigger.GetHeroCombines());
                }
            }
        }
    }

}
