/*
 * Builds the text of one buff-trigger entry from a battle log into m_text, counting lines in
 * m_lines, and also builds the text of every trigger that this one set off. The constructor does
 * all the work. It marks its log index in the shared used-order list and looks up the buff config.
 * It writes a header line from the buff's log template. Then, for each affected record, it writes
 * HP-change lines and runs a child processor for each chained trigger not yet used. HP lines read
 * and overwrite the static FightRecordScrollView.hero_cur_info, so entries must be built in battle
 * order.
 */
using System;
using System.Collections.Generic;
using EZFun;
using zenrelin;
using SkyWarProto;
using UnityEngine;

public class BuffTriggerLogProcessor
{
    /// <summary>
    /// Finished text, read by the caller right after construction; every line after the header is
    /// joined with a newline and a tab.
    /// </summary>
    public System.Text.StringBuilder m_text = new System.Text.StringBuilder();
    /// <summary>
    /// Lines written here plus those of all nested triggers; callers multiply it by a fixed line
    /// height to size the cell.
    /// </summary>
    public int m_lines;
    private BattleLogSnapshoot m_total_data;
    private BatLogBuffTigger m_buff_tri;
    private ResBuff m_buff_cfg;
    /// <summary>
    /// The same list object is shared with the scroll view and with every processor of the same
    /// log; it holds the trigger indices already written.
    /// </summary>
    private List<int> m_used_order;

    /// <summary>
    /// The index is added before any text is built, so a chained trigger that points back here is
    /// skipped. use_order must not be null. If no buff config is found, nothing is written and
    /// m_lines stays 0, but the index is still marked as used.
    /// </summary>
    public BuffTriggerLogProcessor(SkyWarProto.BattleLogSnapshoot total_data, BatLogBuffTigger buff_tri, int log_index, List<int> use_order)
    {
        m_total_data = total_data;
        m_buff_tri = buff_tri;
        m_buff_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(buff_tri.icfgID) as ResBuff;
        m_used_order = use_order;
        m_used_order.Add(log_index);
        GenBuffTriggerLogString();
    }

    private void GenBuffTriggerLogString()
    {
        if (m_buff_cfg == null)
        {
            return;
        }
        // Without a log template, the header and the per-target HP lines are skipped, but chained
        // triggers are still written, with no indent.
        var line_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResSkillLogList>(m_buff_cfg.log_id) as ResSkillLog;
        if (line_cfg != null)
        {
            var param_dict = InitCommonData(m_buff_cfg);
            m_text.Append(line_cfg.AssembleStr(param_dict));
            m_lines++;
        }
        // Each affected record is followed directly by its chained triggers, so nested text sits
        // under the target it came from.
        for (int i = 0; i < m_buff_tri.astaffectedList.Count; i++)
        {
            if (line_cfg != null)
            {
                GenAffectedLog(m_buff_tri.astaffectedList[i]);
            }
            GenNextBuff(m_buff_tri.astaffectedList[i], line_cfg != null);
        }
    }

    /// <summary>
    /// Writes the lines for one affected target. cbuffTargetIndex picks the buff's target entry and
    /// cbuffEffectCfgID picks an effect inside it, and both are bounds-checked first. A hurt effect
    /// with fail cause 3 writes one line from log entry 7 and stops. Otherwise, each HP edit in the
    /// record writes one line.
    /// </summary>
    private void GenAffectedLog(BatLogAffected affected)
    {
        if (m_buff_cfg.target.Count <= affected.cbuffTargetIndex || m_buff_cfg.target[(int)affected.cbuffTargetIndex].effect.Count <= affected.cbuffEffectCfgID)
        {
            Debug.LogError("[ERROR] BatLogAffected has wrong target index or effect index!!!");
            return;
        }
        var buff_effect_type = (ENUMEFFECTTYPE)m_buff_cfg.target[(int)affected.cbuffTargetIndex].effect[(int)affected.cbuffEffectCfgID].type;

        if (buff_effect_type == ENUMEFFECTTYPE.EEFFECTTYPE_HURT && affected.cfailCause == 3)
        {
            var line_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResSkillLogList>(7) as ResSkillLog;
            if (line_cfg != null)
            {
                var param_dict = InitCommonData(m_buff_cfg);
                m_text.Append("\n\t");
                m_text.Append(line_cfg.AssembleStr(param_dict));
                m_lines++;
            }
            return;
        }

        if (affected.astheroProEdit != null && affected.astheroProEdit.Count > 0)
        {
            for (var i = 0; i < affected.astheroProEdit.Count; i++)
            {
                if (affected.astheroProEdit[i].ceProID == (int)EProperty.EP_HP)
                {
                    m_text.Append("\n\t");
                    m_lines++;
                    // An empty name means the hero or its config was not found; the newline and
                    // line count are still added, leaving a blank line.
                    var hero_name = GetHeroNameByUID((int)affected.astheroProEdit[i].cuidHero);
                    if (hero_name.Length > 0)
                    {
                        var hero_info = FightRecordScrollView.hero_cur_info.Find(info => info.m_uid == affected.astheroProEdit[i].cuidHero);
                        if (hero_info == null)
                        {
                            Debug.LogError("BattleLog can't find HeroInfoEx by hero_uid = " + affected.astheroProEdit[i].cuidHero);
                        }
                        else
                        {
                            // dlt is the old tracked HP minus the new value: with 500 tracked and
                            // 320 now, it is 180. Its absolute value is shown. The tracked HP is
                            // then overwritten, so the next line for this hero starts from 320.
                            var dlt = hero_info.m_cur_hp - affected.astheroProEdit[i].ivalue;
                            hero_info.m_cur_hp = affected.astheroProEdit[i].ivalue;
                            // Spread effects and all other effects use different text templates
                            // that take the same three arguments: name, change amount and new HP.
                            if ((ENUMEFFECTTYPE)m_buff_cfg.target[(int)affected.cbuffTargetIndex].effect[(int)affected.cbuffEffectCfgID].type == ENUMEFFECTTYPE.EEFFECTTYPE_SPREAD)
                            {
                                m_text.Append(TextData.GetText(201417, hero_name, Mathf.Abs(dlt).ToString(), affected.astheroProEdit[i].ivalue.ToString()));
                            }
                            else
                            {
                                m_text.Append(TextData.GetText(201416, hero_name, Mathf.Abs(dlt).ToString(), affected.astheroProEdit[i].ivalue.ToString()));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends the text of each trigger this record set off that is not yet in the used list. Each
    /// child marks itself used in its constructor, so a repeat index later in this loop or deeper
    /// in the recursion is skipped. has_indent is false when this buff wrote no header, so the
    /// child text is then joined with no newline.
    /// </summary>
    private void GenNextBuff(BatLogAffected log_affected, bool has_indent)
    {
        if (log_affected.aunBuffTiggerOrderIndex == null || log_affected.aunBuffTiggerOrderIndex.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < log_affected.aunBuffTiggerOrderIndex.Count; i++)
        {
            var buff_index = log_affected.aunBuffTiggerOrderIndex[i];
            if (m_used_order.Contains(buff_index))
            {
                continue;
            }
            // The log's index goes straight into astbuffTigger, and recursion depth follows the
            // length of the chain.
            var log_processor = new BuffTriggerLogProcessor(m_total_data, m_total_data.astbuffTigger[buff_index], buff_index, m_used_order);
            if (has_indent)
            {
                m_text.Append("\n\t");
            }
            m_text.Append(log_processor.m_text.ToString());
            // Child lines are added to this count so the cell height covers the whole nested tree.
            m_lines += log_processor.m_lines;
        }
    }

    /// <summary>
    /// Values the log template can fill in: the generator and carrier hero names, the comma list of
    /// affected heroes, and three display strings from the buff config.
    /// </summary>
    private Dictionary<FightLogParamType, string> InitCommonData(ResBuff buff)
    {
        var data_dict = new Dictionary<FightLogParamType, string>();
        data_dict.Add(FightLogParamType.Generator, GetHeroNameByUID((int)m_buff_tri.cfatherHero));
        data_dict.Add(FightLogParamType.Carrier, GetHeroNameByUID((int)m_buff_tri.ccarrierHero));
        data_dict.Add(FightLogParamType.AffectedTarget, GetAffectedNames());
        data_dict.Add(FightLogParamType.SkillName, buff.skill_name);
        data_dict.Add(FightLogParamType.BuffAffectName, buff.effect_name);
        data_dict.Add(FightLogParamType.BuffAffectValue, buff.effect_value_desc);
        return data_dict;
    }

    /// <summary>
    /// Builds a camp text, chosen by whether the camp uid is 0, followed by the hero name in one of
    /// two templates, chosen by whether the hero's owner is the local player. Returns an empty
    /// string when the hero or its config is missing.
    /// </summary>
    private string GetHeroNameByUID(int uid)
    {
        var result = new System.Text.StringBuilder();
        BatHeroSnapshoot bat_hero = m_total_data.GetHeroById(uid);
        if (bat_hero != null)
        {
            var hero_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(bat_hero.icfgID) as ResHero;
            if (hero_cfg != null)
            {
                if (bat_hero.ccampUid == 0)
                {
                    result.Append(TextData.GetText(201402));
                }
                else
                {
                    result.Append(TextData.GetText(201403));
                }
                if (bat_hero.imasterUid == TCoreSystem<GameDataMgr>.Instance.UID)
                {
                    result.Append(TextData.GetText(201410, hero_cfg.Name));
                }
                else
                {
                    result.Append(TextData.GetText(201411, hero_cfg.Name));
                }
                return result.ToString();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the raw config name and the two flags separately. The result is true whenever the
    /// hero exists, even if its config is missing and the name stays empty. Camp uid 0 sets
    /// is_attack.
    /// </summary>
    private bool GetHeroNameByUID(int uid, out bool is_self, out bool is_attack, out string name)
    {
        BatHeroSnapshoot bat_hero = m_total_data.GetHeroById(uid);
        name = string.Empty;
        is_self = false;
        is_attack = false;
        if (bat_hero != null)
        {
            var hero_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(bat_hero.icfgID) as ResHero;
            if (hero_cfg != null)
            {
                name = hero_cfg.Name;
            }
            is_self = bat_hero.imasterUid == TCoreSystem<GameDataMgr>.Instance.UID;
            is_attack = bat_hero.ccampUid == 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Joins the display names of all affected targets with commas, so three targets give "A,B,C";
    /// a hero that is not found leaves an empty slot between the commas.
    /// </summary>
    private string GetAffectedNames()
    {
        if (m_buff_tri == null || m_buff_tri.astaffectedList == null || m_buff_tri.astaffectedList.Count <= 0)
        {
            return string.Empty;
        }
        var result = new System.Text.StringBuilder();
        var list_cnt = m_buff_tri.astaffectedList.Count;
        for (int i = 0; i < list_cnt; i++)
        {
            result.Append(GetHeroNameByUID((int)m_buff_tri.astaffectedList[i].cuidHero));
            if (i != list_cnt - 1)
            {
                result.Append(",");
            }
        }
        return result.ToString();
    }
}
