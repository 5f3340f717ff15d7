/*
 * Base step of the battle playback chain: each step's Display receives the linked-list node after
 * it and decides whether and when to continue. A plain base instance ends playback through its
 * callback. It also formats hero names for debug logs.
 */
using SkyWarProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using zenrelin;

public class FightBaseDisplay
{
    public ENUMBATLOGTYPE m_bat_log_type;

    private Action m_on_play_over;

    public FightBaseDisplay()
    {

    }
    public FightBaseDisplay(Action on_play_over)
    {
        m_on_play_over = on_play_over;
    }

    /// <summary>
    /// Terminal behaviour: no next step is followed, and the callback runs only while FightingState
    /// reports playback.
    /// </summary>
    public virtual void Display(LinkedListNode<FightBaseDisplay> next_step)
    {
        if (m_on_play_over != null && FightingState.m_is_playing)
        {
            // 停止战斗回放
            m_on_play_over();
        }
    }

    /// <summary>
    /// Callers detect a missing actor by searching the returned text for "Error".
    /// </summary>
    public static string GetHeroLog(int hero_id)
    {
        string str = "<<英雄";

        HeroActor actor = ActorFactory<HeroActor>.Instance.GetActorByID(hero_id);
        if (actor == null)
        {
            str += "Error: Hero(id=" + hero_id + ") already died!!!>>";
            return str;
        }
        ResHero res_hero = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(actor.m_fight_data.m_net_data.icfgID) as ResHero;
        str += res_hero.Name;
        str += "(bat_id=" + actor.m_fight_data.m_net_data.iuidBatHero + ",cfg_id=" + actor.m_fight_data.m_net_data.icfgID + ")";
        str += ">>";
        return str;
    }

}
