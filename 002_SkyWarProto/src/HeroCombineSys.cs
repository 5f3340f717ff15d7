/*
 * Answers which hero-combine bonuses a troop has. Each query creates and initialises the
 * calculator on first use, clears it, feeds it the troop's current heroes and reads the matches.
 * Because of this, results reflect the troop at call time and nothing carries over between troops.
 * The flag methods reduce the matched rows to one boolean per combine type, and the hero variant
 * first looks up the hero's troop.
 */
using System.Collections.Generic;
using zenrelin;
using UnityEngine;

[RegisterSystemAttribute(typeof(HeroCombineSys))]
public class HeroCombineSys : TCoreSystem<HeroCombineSys>
{
    private HeroCombinationCalculator m_calculator;

    public HeroCombineSys()
    {
    }

    /// <summary>
    /// 获取该Troop当前的所有组合加成标签 为了避免List每次都new，使用param形式
    /// </summary>
    /// <returns>The triggered combinations.</returns>
    /// <param name="troop">Troop.</param>
    public void GetTriggeredCombinations(Troop troop,
        List<ResHeroCombine> sameRaceList,
        List<ResHeroCombine> sameHomeList,
        List<ResHeroCombine> relationList)
    {
        // Creating the calculator lazily delays the table load in Init until the first query;
        // later calls reuse the same calculator and its config.
        if (m_calculator == null)
        {
            m_calculator = new HeroCombinationCalculator();
            m_calculator.Init();
        }
        // Clearing before adding stops counts from the previous troop from leaking into this one.
        m_calculator.Clean();

        List<Hero> heroes = troop.GetHeroes();
        for (int i = 0; i < heroes.Count; ++i)
        {
            m_calculator.AddHero(heroes[i]);
        }
        // 检测所有的组合状态
        m_calculator.GetTriggeredCombines(CombineType.SameRace, sameRaceList);
        m_calculator.GetTriggeredCombines(CombineType.SameHome, sameHomeList);
        m_calculator.GetTriggeredCombines(CombineType.Relationship, relationList);
    }

    /// <summary>
    /// 获取该Troop当前的所有组合加成标签
    /// </summary>
    /// <param name="troop"></param>
    /// <returns></returns>
    public List<ResHeroCombine> GetTriggeredCombinations(Troop troop)
    {
        if (m_calculator == null)
        {
            m_calculator = new HeroCombinationCalculator();
            m_calculator.Init();
        }
        m_calculator.Clean();

        List<Hero> heroes = troop.GetHeroes();
        for (int i = 0; i < heroes.Count; ++i)
        {
            m_calculator.AddHero(heroes[i]);
        }
        // 检测所有的组合状态
        return m_calculator.GetAllTriggeredCombines();
    }

    /// <summary>
    /// 获取该Troop当前的所有组合加成标签 为了避免List每次都new，使用param形式
    /// </summary>
    /// <returns>The triggered combinations.</returns>
    /// <param name="troop">Troop.</param>
    public void GetTroopCombinationFlags(Troop troop, out bool isSameRaceTriggered, out bool isSameHomeTriggered, out bool isRelationTriggered)
    {
        // All flags start false, so a troop with no matches reports none.
        isSameHomeTriggered = false;
        isSameRaceTriggered = false;
        isRelationTriggered = false;

        List<ResHeroCombine> list = GetTriggeredCombinations(troop);
        for (int i = 0; i < list.Count; i++)
        {
            ResHeroCombine res = list[i];
            // Rows of any other type are ignored; e.g. two same-race rows and one relation row set
            // only the race and relation flags.
            switch ((CombineType)res.Type)
            {
                case CombineType.Relationship:
                    isRelationTriggered = true;
                    break;
                case CombineType.SameHome:
                    isSameHomeTriggered = true;
                    break;
                case CombineType.SameRace:
                    isSameRaceTriggered = true;
                    break;
                default:
                    break;
            }
        }
    }

    
    /// <summary>
    /// 通过Hero获取所在小队的组合加成信息
    /// </summary>
    /// <param name="h"></param>
    /// <param name="isSameRaceTriggered"></param>
    /// <param name="isSameHomeTriggered"></param>
    /// <param name="isRelationTriggered"></param>
    public void GetHeroCombinationFlags(Hero h, out bool isSameRaceTriggered, out bool isSameHomeTriggered, out bool isRelationTriggered)
    {
        isSameHomeTriggered = false;
        isSameRaceTriggered = false;
        isRelationTriggered = false;
        
        var troop = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(h);
        // A hero that belongs to no troop reports all flags false.
        if (troop == null)
            return;
        GetTroopCombinationFlags(troop, out isSameRaceTriggered, out isSameHomeTriggered, out isRelationTriggered);
    }

}
