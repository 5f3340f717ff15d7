/*
 * Plays a melee skill as a chain of animation callbacks: Dance yells the skill and plays the
 * source stage, then ChargeAndAttack waits the source delay and builds one target position per hit
 * group. Charge and Chop then alternate, moving the carrier to each target and striking it. Each
 * Chop starts a coroutine that shows hit effects and applies HP changes after the configured
 * delays, while current_target_index tracks progress through the parallel target lists. After the
 * last strike, PositionReset walks the carrier back to its starting point and hands control to
 * NextStep.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using zenrelin;

public class HeroMeleeSkillDisplay : HeroSkillDisplay
{

    public HeroMeleeSkillDisplay(SkyWarProto.BatLogBuffTigger buff_trigger,
                                 Dictionary<sbyte, List<FightBuffTriggerDisplay>> buff_triggered_buffs,
                                 System.Action next_step) : base(buff_trigger, buff_triggered_buffs, next_step) { }

    static Vector3 MiddlePos = new Vector3(24.8f, 0, 7.2f);
    /// <summary>
    /// Index into the target and affected-group lists; it is reset to 0 before each run and
    /// advanced by Chop.
    /// </summary>
    int current_target_index;

    // ==================== 技能动画表现 ====================
    public override bool Play()
    {
        if (!base.Play())
            return false;

        GameRoot.Instance.StartCoroutine(Dance());
        return true;
    }

    Vector3 GetTargetPosByHeroUid(int hero_uid)
    {
        HeroActor hero = ActorFactory<HeroActor>.Instance.GetActorByID(hero_uid);
        if (hero == null)
        {
            Debug.LogError("Doesn't have hero with id = " + hero_uid + "!!!");
            return MiddlePos;
        }
        return hero.m_fight_data.m_hit_pos;
    }

    void PositionReset()
    {
        // Uses the Move animation to return to the position captured at construction; NextStep
        // runs only once the walk back ends.
        m_carrier.PlayAnim(m_skill_display.Move.Anim, NextStep, m_carrier_original_pos);
    }

    // ==================== 技能受击表现 ====================
    void Splash(HeroActor target_hero, Vector3 target_pos)
    {
        if (m_skill_display.Hit != null && 0 < m_skill_display.Hit.Fx.Count)
        {
            for (int i = 0; i < m_skill_display.Hit.Fx.Count; i++)
            {
                AddFx(target_hero, target_pos, m_skill_display.Hit.Fx[i]);
            }
        }
    }

    void Splash(int hero_id)
    {
        // An id of -1, or one with no live hero, shows no hit effects.
        if (hero_id != -1)
        {
            HeroActor hero = ActorFactory<HeroActor>.Instance.GetActorByID(hero_id);

            if (hero != null)
                Splash(hero, Vector3.zero);
        }
    }

    void GetKickedAssOff(List<SkyWarProto.BatLogAffected> affected_heros)
    {
        List<int> hited_hero_uid;
        hited_hero_uid = ModifyAffectedListHp(affected_heros);
        // Only heroes that took hurt or AttPer damage and survived are listed, each once, so only
        // they get GetKickedAssOff.
        if (hited_hero_uid != null && 0 < hited_hero_uid.Count)
        {
            for (int i = 0; i < hited_hero_uid.Count; i++)
            {
                var hero = ActorFactory<HeroActor>.Instance.GetActorByID(hited_hero_uid[i]);
                if (hero != null)
                {
                    hero.GetKickedAssOff();
                }
            }
        }
        if (affected_heros != null && 0 < affected_heros.Count)
        {
            // Triggered buffs are looked up by the first entry's hero only.
            PlayBuffTriggeredBuff(affected_heros[0].cuidHero);
        }
    }

    IEnumerator DelayUnionSplash(Vector3 target_pos, List<SkyWarProto.BatLogAffected> affected_heros)
    {
        // Config delays are in milliseconds: a Dst.Delay of 300 waits 0.3 s.
        yield return new WaitForSeconds(m_skill_display.Dst.Delay * 0.001f);
        // If the fight stopped during the wait, this hit sequence ends without showing effects or
        // changing HP.
        if (!FightingState.m_is_playing)
        {
            yield break; 
        }

        Splash(null, target_pos);

        if (m_skill_display.Hit != null)
            yield return new WaitForSeconds(m_skill_display.Hit.Delay * 0.001f);

        // HP changes are grouped per hero, so each affected hero's first entry also plays that
        // hero's triggered buffs.
        ForEachBatLogAffected(affected_heros, GetKickedAssOff);
    }

    IEnumerator DelayDevidedSplash(Vector3 target_pos, List<SkyWarProto.BatLogAffected> affected_heros)
    {
        yield return new WaitForSeconds(m_skill_display.Dst.Delay * 0.001f);
        if (!FightingState.m_is_playing)
        {
            yield break;
        }

        // Divided hits show their effects on the group's hero; an empty group, as in the no-target
        // case, shows none.
        if (0 < affected_heros.Count)
            Splash(affected_heros[0].cuidHero);

        if (m_skill_display.Hit != null)
            yield return new WaitForSeconds(m_skill_display.Hit.Delay * 0.001f);

        GetKickedAssOff(affected_heros);
    }

    void Chop(List<Vector3> target_pos_list, System.Action next_move, List<List<SkyWarProto.BatLogAffected>> affected_group)
    {
        // target_pos_list and affected_group must stay the same length. The no-target branch
        // adds an empty group next to its position, so this indexing holds there too.
        Vector3 target_pos = target_pos_list[current_target_index];
        List<SkyWarProto.BatLogAffected> affected_heros = affected_group[current_target_index];

        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(m_skill_display.Dst.Sound);
        // On the last target the strike animation hands off to next_move; otherwise the index
        // moves on and the end of the strike animation starts the charge to the next target.
        if (current_target_index >= target_pos_list.Count - 1)
        {
            m_carrier.PlayAnim(m_skill_display.Dst.Anim, next_move);
        }
        else
        {
            current_target_index++;
            m_carrier.PlayAnim(m_skill_display.Dst.Anim, () =>
            {
                Charge(target_pos_list, next_move, affected_group);
            });
        }

        // target_pos and affected_heros were read before the index advanced, so this splash
        // belongs to the target just struck.
        if (!IsDivideSkill())
            GameRoot.Instance.StartCoroutine(DelayUnionSplash(target_pos, affected_heros));
        else
            GameRoot.Instance.StartCoroutine(DelayDevidedSplash(target_pos, affected_heros));

        if (m_skill_display.Dst.Fx != null && 0 < m_skill_display.Dst.Fx.Count)
        {
            for (int i = 0; i < m_skill_display.Dst.Fx.Count; i++)
            {
                AddFx(m_carrier, Vector3.zero, m_skill_display.Dst.Fx[i]);
            }
        }
    }

    void Charge(List<Vector3> target_pos_list, System.Action next_move, List<List<SkyWarProto.BatLogAffected>> affected_group)
    {
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(m_skill_display.Move.Sound);
        m_carrier.PlayAnim(m_skill_display.Move.Anim, () =>
           {
               Chop(target_pos_list, next_move, affected_group);
           }, target_pos_list[current_target_index]);
    }

    IEnumerator ChargeAndAttack()
    {
        yield return new WaitForSeconds(m_skill_display.Src.Delay * 0.001f);
        if (!FightingState.m_is_playing)
        {
            yield break; 
        }

        List<Vector3> target_pos_list = new List<Vector3>();
        List<List<SkyWarProto.BatLogAffected>> affected_group = new List<List<SkyWarProto.BatLogAffected>>();

        // Union skills aim once at the midpoint of the affected heroes' camp (camp 0 uses
        // m_self_mid, others m_enemy_mid), with the whole list as one group; divided skills get
        // one position and group per affected hero.
        if (!IsDivideSkill())
        {
            int camp_uid = GetAffectedListCampuid(m_buff_trigger.astaffectedList);

            target_pos_list.Add(camp_uid == 0 ? FightHeroData.m_self_mid : FightHeroData.m_enemy_mid);
            affected_group.Add(m_buff_trigger.astaffectedList);
        }
        else if (0 < m_buff_trigger.astaffectedList.Count)
        {
            ForEachBatLogAffected(m_buff_trigger.astaffectedList, (List<SkyWarProto.BatLogAffected> chosen_list) =>
            {
                // Each group holds at least one entry, so index 0 exists.
                Vector3 target_pos = GetTargetPosByHeroUid(chosen_list[0].cuidHero);
                target_pos_list.Add(target_pos);
                affected_group.Add(chosen_list);
            });
        }
        else
        {
            // With no targets, the carrier still strikes at MiddlePos with the empty list, so the
            // chain reaches NextStep.
            Debug.LogError("buff " + m_buff_trigger.icfgID + " doesn't have targets!!!");
            target_pos_list.Add(MiddlePos);
            affected_group.Add(m_buff_trigger.astaffectedList);
        }
        current_target_index = 0;

        Charge(target_pos_list, PositionReset, affected_group);
    }

    IEnumerator Dance()
    {
        if (!FightingState.m_is_playing)
        {
            yield break; 
        }
        YellSkill();
        m_carrier.PlayAnim(m_skill_display.Src.Anim);
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(m_skill_display.Src.Sound);

        if (m_skill_display.Src.Fx != null && 0 < m_skill_display.Src.Fx.Count)
        {
            for (int i = 0; i < m_skill_display.Src.Fx.Count; i++)
            {
                AddFx(m_carrier, Vector3.zero, m_skill_display.Src.Fx[i]);
            }
        }

        GameRoot.Instance.StartCoroutine(ChargeAndAttack());
    }
}
