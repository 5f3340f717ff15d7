/*
 * Shared core for hero skill displays, built from one battle-log buff trigger. The constructor
 * resolves the carrier hero, the buff config and its skill display config, and records where the
 * carrier stands; Play refuses to start without them, and then subclasses run the animations.
 * While playing, subclasses call the helpers here to split affected entries per hero, apply HP and
 * camp edits with damage popups, spawn facing-aware effects and fire triggered buffs. Finally,
 * NextStep hands control back after a configured delay.
 */
using System.Collections;
using System.Collections.Generic;

using zenrelin;

using UnityEngine;

public class HeroSkillDisplay
{

    public HeroSkillDisplay(SkyWarProto.BatLogBuffTigger buff_trigger, Dictionary<sbyte, List<FightBuffTriggerDisplay>> buff_triggered_buffs,
                            System.Action next_step)
    {
        m_buff_trigger = buff_trigger;
        m_buff_triggered_buffs = buff_triggered_buffs;
        m_next_step = next_step;
        m_carrier = ActorFactory<HeroActor>.Instance.GetActorByID(m_buff_trigger.ccarrierHero);

        m_buff_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(m_buff_trigger.icfgID) as ResBuff;

        // A skill_display of 0 means there is no display config, so Play will skip the skill.
        if (m_buff_cfg != null && m_buff_cfg.skill_display != 0)
        {
            m_skill_display = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroSkillDisplayList>(m_buff_cfg.skill_display) as ResHeroSkillDisplay;
        }

        if (m_carrier != null)
        {
            // Saved so displays can return the carrier here after moving it.
            m_carrier_original_pos = m_carrier.HeroViewComponent.IsoPosition;
        }
    }

    public virtual bool Play()
    {
        // On any missing piece or a stopped fight the step is still advanced, and false tells the
        // subclass not to play.
        if (m_buff_cfg == null || m_skill_display == null || m_carrier == null || !FightingState.m_is_playing)
        {
            NextStep();
            return false;
        }
        return true;
    }

    protected void NextStep()
    {
        GameRoot.Instance.StartCoroutine(DelayNextStep());
    }

    IEnumerator DelayNextStep()
    {
		// The wait is a constant read from ConstantData, treated as milliseconds.
		yield return new WaitForSeconds(ConstantData.GetValue(10612) * 0.001f);

        if(m_next_step != null)
        {
            m_next_step();
            // Cleared after the call, so however many times NextStep is requested, the next step
            // runs at most once.
            m_next_step = null;
        }
    }

    protected string TransFxName(string anim)
    {
        // Names containing "ignore" are used unchanged; others get the carrier's facing, so
        // "slash" becomes "slash_front" or "slash_back". This needs m_carrier set, which Play
        // checks.
        if (anim.Contains("ignore"))
            return anim;

        if (m_carrier.HeroViewComponent.IsFront())
            return anim + "_front";
        else
            return anim + "_back";
    }

    protected void YellSkill()
    {
        if (m_carrier == null || m_skill_display == null)
            return;

        // The skill name event and the skill sound both need the carrier's hero table entry.
        ResHero res_hero = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(m_carrier.m_fight_data.m_net_data.icfgID) as ResHero;

        if (res_hero != null && m_skill_display.SkillName != null && 0 < m_skill_display.SkillName.Length)
        {
            YellSkill e = GameEvents.Get<YellSkill>();
            e.name = m_skill_display.SkillName;
            e.hero_icon = res_hero.Icon;
            e.team_id = m_carrier.m_fight_data.m_net_data.ccampUid;

            TCoreSystem<EventSys>.Instance.Publish(e);
        }
        if (res_hero != null && m_skill_display.SkillSound != null && 0 < m_skill_display.SkillSound.Length)
        {
            TCoreSystem<AudioSystem>.Instance.PlayHeroSkillSound(m_skill_display.SkillSound);
        }
    }

    protected bool IsFxStep2()
    {
        return m_skill_display.Move.Fx != null && 0 < m_skill_display.Move.Fx.Count;
    }

    protected bool HasTarget()
    {
        return m_buff_trigger.astaffectedList != null && 0 < m_buff_trigger.astaffectedList.Count;
    }

    /// <summary>
    /// Hit的类型，0-收到伤害者血条由SyncTeamHp管理；1-哪个英雄中招哪个血条受击表现；2-首次命中目标显示特效
    /// </summary>
    protected bool IsDivideSkill()
    {
        // Hit types other than 2, and a missing Hit, all take the union path in the subclasses.
        return m_skill_display.Hit != null && m_skill_display.Hit.Type == 2;
    }

    protected void PlayBuffTriggeredBuff(sbyte hero_uid)
    {
        // Heroes with no triggered buffs are skipped; each chained buff display runs with a null
        // argument.
        if (!m_buff_triggered_buffs.ContainsKey(hero_uid) || m_buff_triggered_buffs[hero_uid].Count <= 0)
            return;

        List<FightBuffTriggerDisplay> chain_list = m_buff_triggered_buffs[hero_uid];

        int list_len = chain_list.Count;
        for (int i = 0; i < list_len; i++)
        {
            chain_list[i].Display(null);
        }
    }

    protected delegate void ForEachHero(List<SkyWarProto.BatLogAffected> chosen_list);

    /// <summary>
    /// Splits entries by cuidHero and calls ergodic once per hero with that hero's entries, so
    /// every group is non-empty. Entries for heroes 3, 5, 3 give two calls, one of them with both
    /// hero-3 entries. An empty list calls nothing.
    /// </summary>
    protected void ForEachBatLogAffected(List<SkyWarProto.BatLogAffected> full_list, ForEachHero ergodic)
    {
        Dictionary<sbyte, List<SkyWarProto.BatLogAffected>> chosen_dic = new Dictionary<sbyte, List<SkyWarProto.BatLogAffected>>();
        // 根据英雄uid对战报表分类
        int i;
        for (i = 0; i < full_list.Count; i++)
        {
            if (!chosen_dic.ContainsKey(full_list[i].cuidHero))
            {
                chosen_dic.Add(full_list[i].cuidHero, new List<SkyWarProto.BatLogAffected>());
            }
            chosen_dic[full_list[i].cuidHero].Add(full_list[i]);
        }

        // 按类执行命令
        foreach (KeyValuePair<sbyte, List<SkyWarProto.BatLogAffected>> item in chosen_dic)
        {
            List<SkyWarProto.BatLogAffected> chosen_list = item.Value;
            ergodic(chosen_list);
        }
    }

    protected List<int> ModifyAffectedListHp(List<SkyWarProto.BatLogAffected> affected_list)
    {
        // Never returns null; a null list yields an empty result.
        List<int> hited_hero_uid = new List<int>();
        if (affected_list != null)
        {
            for (int i = 0; i < affected_list.Count; i++)
            {
                ModifyAffectedHp(affected_list[i], hited_hero_uid);
            }
        }
        return hited_hero_uid;
    }

    protected void ModifyAffectedHp(SkyWarProto.BatLogAffected affected, List<int> hited_hero_uid)
    {
        // Entries whose target or effect index falls outside the buff config are logged and
        // skipped.
        if (m_buff_cfg.target.Count <= affected.cbuffTargetIndex
            || m_buff_cfg.target[affected.cbuffTargetIndex].effect.Count <= affected.cbuffEffectCfgID)
        {
            Debug.LogError("[ERROR] BatLogAffected has wrong target index or effect index!!!");
            return;
        }

        SkyWarProto.ENUMEFFECTTYPE effect_type = (SkyWarProto.ENUMEFFECTTYPE)(m_buff_cfg.target[affected.cbuffTargetIndex].effect[affected.cbuffEffectCfgID].type);

        // A failed hurt with fail cause 3 shows a popup with value -1 and changes no HP.
        // No popup is shown when hero_actor is missing.
        if (effect_type == SkyWarProto.ENUMEFFECTTYPE.EEFFECTTYPE_HURT && affected.cfailCause == 3)
        {
            HeroActor hero_actor = ActorFactory<HeroActor>.Instance.GetActorByID(affected.cuidHero);
            if (hero_actor != null)
                PopDamage(effect_type, -1, hero_actor.GetDamagePopBindPoint());
        }
        else if (affected.astheroProEdit != null && 0 < affected.astheroProEdit.Count)
        {
            for (int i = 0; i < affected.astheroProEdit.Count; i++)
            {
                ModifyHeroHp(affected.astheroProEdit[i], effect_type, hited_hero_uid);
            }
            // Camp edits are applied only when the entry also carries hero edits.
            for (int i = 0; i < affected.astcampProEdit.Count; i++)
            {
                ModifyTeamHp(affected.astcampProEdit[i]);
            }
        }
    }

    public void ModifyHeroHp(SkyWarProto.BatLogHeroProEdit hero_pro_edit, SkyWarProto.ENUMEFFECTTYPE effect_type, List<int> hited_hero_uid)
    {
        // Only edits with ceProID 0 are handled; ivalue is taken as the hero's new HP.
        if (hero_pro_edit.ceProID == 0)
        {
            HeroActor hero_actor = ActorFactory<HeroActor>.Instance.GetActorByID(hero_pro_edit.cuidHero);

            if (hero_actor == null)
                return;
            
            if (!Constants.RELEASE)
            {
                string x = "[[[血量修改]]]";
                x += FightBaseDisplay.GetHeroLog(hero_pro_edit.cuidHero);
                x += "(修改前血量=" + hero_actor.m_fight_data.GetCurHp() + ";修改后血量=" + hero_pro_edit.ivalue + ")";
                Debug.Log(x);
            }


            if (hero_actor != null)
            {
				// The popup shows the size of the change either way: HP 120 to 85 shows 35, and 85
				// to 120 also shows 35.
				int damage_value  = Mathf.Abs(hero_actor.m_fight_data.GetCurHp() - hero_pro_edit.ivalue);
                PopDamage(effect_type, damage_value, hero_actor.GetDamagePopBindPoint());
                hero_actor.m_fight_data.UpdateCurHP(hero_pro_edit.ivalue);
                hero_actor.HeroHpComponent.RefreshHp(hero_pro_edit.ivalue);
				
                // New HP of 0 or less kills the hero; otherwise a real change from a hurt or
                // AttPer effect records the uid once for the hit reaction.
                if (hero_pro_edit.ivalue <= 0)
                {
                    hero_actor.Dead(null);
                }
                else if(damage_value > 0)
                {
                    if (effect_type == SkyWarProto.ENUMEFFECTTYPE.EEFFECTTYPE_HURT || effect_type == SkyWarProto.ENUMEFFECTTYPE.EEFFECTTYPE_AttPer)
                    {
                        if (!hited_hero_uid.Contains(hero_pro_edit.cuidHero))
                        {
                            hited_hero_uid.Add(hero_pro_edit.cuidHero);
                        }
                    }
                }
            }
        }
    }

    public void ModifyTeamHp(SkyWarProto.BatLogCampProEdit camp_pro_edit)
    {
        SyncTeamHp e = GameEvents.Get<SyncTeamHp>();
        e.curr_hp = camp_pro_edit.ivalue;
        // The team is identified by the edit's cuidHero field.
        e.team_uid = camp_pro_edit.cuidHero;
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    protected int GetAffectedListCampuid(List<SkyWarProto.BatLogAffected> list)
    {
        // Returns the camp of the first entry whose hero still exists, or 0 when none does, which
        // leads callers to aim at m_self_mid.
        for (int i = 0; i < list.Count; i++)
        {
            HeroActor hero_actor = ActorFactory<HeroActor>.Instance.GetActorByID(list[i].cuidHero);
            if (hero_actor != null)
            {
                return hero_actor.m_fight_data.m_net_data.ccampUid;
            }
        }
        return 0;
    }

    protected void AddFx(HeroActor hero, Vector3 pos, string name)
    {
        if (string.IsNullOrEmpty(name))
            return;
        
        // The effect is placed on the hero when one is given, else at pos, and is activated
        // without a callback.
        LimitLifeFx limit_fx = TCoreSystem<FightFxMgr>.Instance.GetFx<LimitLifeFx>(TransFxName(name));
        if (limit_fx != null)
        {
            limit_fx.SetFxPosition(hero, pos);
            limit_fx.ActiveFx(null);
        }
    }


    void PopDamage(SkyWarProto.ENUMEFFECTTYPE effect_type, int damage_value, Transform bind_point)
    {
        DamagePopup e = GameEvents.Get<DamagePopup>();
        e.effct_type = effect_type;
        e.damage_value = damage_value;
        e.bind_point = bind_point;
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    protected SkyWarProto.BatLogBuffTigger m_buff_trigger;
    protected System.Action m_next_step;
    protected ResHeroSkillDisplay m_skill_display;
    protected ResBuff m_buff_cfg;
    protected HeroActor m_carrier;

    /// <summary>
    /// Triggered buff displays keyed by hero uid, played when that hero is hit.
    /// </summary>
    Dictionary<sbyte, List<FightBuffTriggerDisplay>> m_buff_triggered_buffs;

    protected Vector3 m_carrier_original_pos = Vector3.zero;

}
