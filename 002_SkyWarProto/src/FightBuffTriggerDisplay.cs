/*
 * Plays one buff-trigger record from a battle log snapshot as a playback step. On first display it
 * marks its index in a list shared with the manager and every nested trigger, then logs the
 * trigger. If the buff config has a skill display and affected targets, it plays a melee or remote
 * skill display and hands it the continuation; otherwise it continues at once. Triggers fired from
 * this buff's targets are grouped by carrier hero and passed to the skill display, so each trigger
 * index is shown once.
 */
using zenrelin;
using SkyWarProto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightBuffTriggerDisplay:FightBaseDisplay
{
    public SkyWarProto.BattleLogSnapshoot m_data { get; private set; }
    public BatLogBuffTigger m_buff_trigger;

    /// <summary>
    /// Shared by the manager's parse and every trigger display built from one snapshot; an index
    /// found here is treated as already shown.
    /// </summary>
    public List<int> m_used_buffTrigger_index;

    /// <summary>
    /// Index of this step's record in astbuffTigger.
    /// </summary>
    private int m_log_index = 0;
    private ResBuff m_buff_cfg;

    /// <summary>
    /// The record is read at construction, so an index outside astbuffTigger throws here from the
    /// list indexer.
    /// </summary>
    public FightBuffTriggerDisplay(BattleLogSnapshoot data, int index, List<int> used_index)
    {
        m_bat_log_type = ENUMBATLOGTYPE.EBATLOGTYPE_BuffTigger;
        m_data = data;
        m_buff_trigger = data.astbuffTigger[index];
        m_used_buffTrigger_index = used_index;
        m_log_index = index;
    }

    public override void Display(LinkedListNode<FightBaseDisplay> next_step)
    {
        // Once playback has stopped, the chain halts here and no later step runs.
        if (!FightingState.m_is_playing)
        {
            return;
        }
        // A trigger already shown as a child of an earlier skill display is skipped, but the chain
        // still moves on.
        if (m_used_buffTrigger_index.Contains(m_log_index))
        {
            if (next_step != null)
            {
                next_step.Value.Display(next_step.Next);
            }
            return;
        }
        // The index is marked before anything plays, so nested displays built below see it as
        // used.
        m_used_buffTrigger_index.Add(m_log_index);
        m_buff_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(m_buff_trigger.icfgID) as ResBuff;
        Print();
        // The skill path needs a config, a nonzero skill_display and at least one target; any
        // missing piece falls to the else branch, which logs and continues.
        if (m_buff_cfg != null && m_buff_cfg.skill_display != 0 && m_buff_trigger.astaffectedList.Count > 0)
        {
            ResHeroSkillDisplay skill_res = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroSkillDisplayList>(m_buff_cfg.skill_display) as ResHeroSkillDisplay;
            if (skill_res != null)
            {
                // The continuation goes to the skill display, which decides when the chain
                // resumes; this branch does not resume it itself.
                HeroSkillDisplay hero_skill = CreateHeroSkillDisplay(() =>
                {
                    if (next_step != null)
                    {
                        next_step.Value.Display(next_step.Next);
                    }
                    return;
                });
                // If skill_res is null, the else branch below continues the chain instead.
                hero_skill.Play();
            }
            else
            {
                if (next_step != null)
                {
                    next_step.Value.Display(next_step.Next);
                }
            }
        }
        else
        {
            if (m_buff_cfg == null)
            {
                Debug.LogError("Buff.xls doesn't have id " + m_buff_trigger.icfgID);
            }
            // Only a skill buff with no targets is reported; a zero skill_display is normal and is
            // not logged.
            if (m_buff_cfg != null && m_buff_cfg.skill_display != 0 && m_buff_trigger.astaffectedList.Count <= 0)
            {
                Debug.LogError("buff " + m_buff_trigger.icfgID + " doesn't have targets!!!");
            }
            if (next_step != null)
            {
                next_step.Value.Display(next_step.Next);
            }
        }
    }


    /// <summary>
    /// A null or empty Move.Anim picks the remote display, otherwise the melee display; both
    /// receive this record, the grouped child triggers and the continuation.
    /// </summary>
    private HeroSkillDisplay CreateHeroSkillDisplay(Action next_step)
    {
        ResHeroSkillDisplay skill_res = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroSkillDisplayList>(m_buff_cfg.skill_display) as ResHeroSkillDisplay;
        Dictionary<sbyte, List<FightBuffTriggerDisplay>> trigger_buffs = GetBuffTriggeredBuffs();
        if (skill_res.Move.Anim == null || skill_res.Move.Anim.Length <= 0)
        {
            return new HeroRemoteSkillDisplay(m_buff_trigger, trigger_buffs, next_step);
        }
        else
        {
            return new HeroMeleeSkillDisplay(m_buff_trigger, trigger_buffs, next_step);
        }
    }
    // 由于buff触发在target那里比较方便，所以存下targets再添加到对应的carrier上
    private Dictionary<sbyte, List<FightBuffTriggerDisplay>> GetBuffTriggeredBuffs()
    {
        // Groups unused child trigger indices by each record's carrier hero, e.g. indices 5 and 7
        // carried by hero 2 give {2: [display(5), display(7)]}; every child shares this step's
        // used list.
        Dictionary<sbyte, List<FightBuffTriggerDisplay>> dict = new Dictionary<sbyte, List<FightBuffTriggerDisplay>>();
        List<ushort> trigger_buffs_index = GetBuffTriggeredBuffsIndex();
        if (trigger_buffs_index != null && trigger_buffs_index.Count > 0)
        {
            for(int i = 0; i < trigger_buffs_index.Count; i++)
            {
                sbyte carrier_id = m_data.astbuffTigger[trigger_buffs_index[i]].ccarrierHero;
                if (!dict.ContainsKey(carrier_id))
                {
                    dict.Add(carrier_id, new List<FightBuffTriggerDisplay>());
                }
                dict[carrier_id].Add(new FightBuffTriggerDisplay(m_data, trigger_buffs_index[i], m_used_buffTrigger_index));
            }
        }
        return dict;
    }
    private List<ushort> GetBuffTriggeredBuffsIndex()
    {
        // Returns null when there are no targets; GetBuffTriggeredBuffs treats null and empty
        // alike.
        if(m_buff_trigger.astaffectedList==null || m_buff_trigger.astaffectedList.Count <= 0)
        {
            return null;
        }
        List<ushort> trigger_buffs_index = new List<ushort>();
        for(int i = 0; i < m_buff_trigger.astaffectedList.Count; i++)
        {
            List<ushort> indexs = m_buff_trigger.astaffectedList[i].aunBuffTiggerOrderIndex;
            if (indexs == null || indexs.Count <= 0)
            {
                continue;
            }
            for (int j= 0; j< m_buff_trigger.astaffectedList[i].aunBuffTiggerOrderIndex.Count; j++)
            {
                // Indices are only checked against the used list, not marked, so an index listed
                // under two targets appears twice in the result.
                if (m_used_buffTrigger_index.Contains(m_buff_trigger.astaffectedList[i].aunBuffTiggerOrderIndex[j]))
                {
                    continue;
                }
                trigger_buffs_index.Add(m_buff_trigger.astaffectedList[i].aunBuffTiggerOrderIndex[j]);
            }
        }
        return trigger_buffs_index;
    }

    private void Print()
    {
        // Release builds skip all of this logging, including the missing skill-display error
        // below.
        if (Constants.RELEASE)
        {
            return;
        }
        string str = "[[[Buff触发]]]";
        str += FightBaseDisplay.GetHeroLog(m_buff_trigger.ccarrierHero);
        // A missing carrier hero ends the line early and logs it as an error.
        if (str.Contains("Error"))
        {
            Debug.LogError(str);
            return;
        }
        str += "触发Buff(id=" + m_buff_trigger.icfgID + ");";
        if (m_buff_cfg != null && m_buff_cfg.skill_display != 0 )
        {
            ResHeroSkillDisplay skill_res = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroSkillDisplayList>(m_buff_cfg.skill_display) as ResHeroSkillDisplay;
            if (skill_res != null)
            {
                str += "技能(id=" + m_buff_cfg.skill_display + ",name=" + skill_res.SkillName +");";
            }
            else
            {
                Debug.LogError("HeroSkillDisplay.xls doesn't have id " + m_buff_cfg.skill_display);
            }
        }
        str += "目标:{";
        for (int i = 0; i < m_buff_trigger.astaffectedList.Count; i++)
        {
            if (i > 0)
            {
                str += ",";
            }
            str += FightBaseDisplay.GetHeroLog(m_buff_trigger.astaffectedList[i].cuidHero);
        }
        str += "}";
        // Any target that no longer exists turns the whole line into an error log.
        if (str.Contains("Error"))
        {
            Debug.LogError(str);
        }
        else
        {
            Debug.Log(str);
        }
    }

}
