/*
 * Plays a ranged skill: AimAndShoot yells the skill and plays the source stage, then ShootBullets
 * waits the source delay and fires one bullet at the camp midpoint or one per affected hero. Each
 * landing runs BulletsHit, which shows hit effects. DelayPalyHited then waits the hit delay,
 * applies HP changes and GetKickedAssOff calls, plays triggered buffs and calls NextStep.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using zenrelin;

/// <summary>
/// skillDisplay.Src是英雄做攻击动作以及子弹发射点特效
/// skillDisplay.Move是子弹特效，子弹命中部分调用命中特效，一般是收到伤害者血条减少
/// skillDisplay.Hit是子弹命中特效，一般是英雄播放受击动作
/// skillDisplay.Dst不用
/// </summary>
public class HeroRemoteSkillDisplay : HeroSkillDisplay
{

    public HeroRemoteSkillDisplay(SkyWarProto.BatLogBuffTigger buff_trigger, Dictionary<sbyte, List<FightBuffTriggerDisplay>> buff_triggered_buffs,
                                  System.Action next_step) : base(buff_trigger, buff_triggered_buffs, next_step) { }

    // ==================== 技能动画表现 ====================
    public override bool Play()
    {
        if (!base.Play())
            return false;

        GameRoot.Instance.StartCoroutine(AimAndShoot());
        return true;
    }

    // ==================== 技能受击表现 ====================
    Vector3 GetTargetPosByHeroUid(int hero_uid)
    {
        HeroActor hero = ActorFactory<HeroActor>.Instance.GetActorByID(hero_uid);
        if (hero == null)
        {
            Debug.LogError("Doesn't have hero with id = " + hero_uid + "!!!");
            // This is the same fixed fallback point as the melee display's MiddlePos.
            return new Vector3(24.8f, 0, 7.2f);
        }
        // Ranged skills aim at the hero's current iso position, not at its fight data hit point.
        return hero.HeroViewComponent.IsoPosition;
    }

    void Splash(int hero_uid, Vector3 target_pos)
    {
        HeroActor hero = ActorFactory<HeroActor>.Instance.GetActorByID(hero_uid);
        // When no hero is found for the uid, AddFx places the effects at target_pos instead.
        if (m_skill_display.Hit != null && 0 < m_skill_display.Hit.Fx.Count)
        {
            for (int i = 0; i < m_skill_display.Hit.Fx.Count; i++)
            {
                AddFx(hero, target_pos, m_skill_display.Hit.Fx[i]);
            }
        }
    }

    IEnumerator DelayPalyHited(List<SkyWarProto.BatLogAffected> affected_list)
    {
        // A missing Hit config means no wait.
        yield return new WaitForSeconds((m_skill_display.Hit != null ? m_skill_display.Hit.Delay : 0) * 0.001f);
   		if (!FightingState.m_is_playing)
        {
            yield break; 
        }

        List<int> hited_heros_uid = ModifyAffectedListHp(affected_list);
        if (hited_heros_uid != null && 0 < hited_heros_uid.Count)
        {
            for (int i = 0; i < hited_heros_uid.Count; i++)
            {
                var hero = ActorFactory<HeroActor>.Instance.GetActorByID(hited_heros_uid[i]);
                if (hero != null)
                    hero.GetKickedAssOff();
            }
        }
        if (affected_list != null && 0 < affected_list.Count)
        {
            PlayBuffTriggeredBuff(affected_list[0].cuidHero);
        }
        // In divided mode this runs once per group, but the base class clears m_next_step after
        // its first call, so the step advances only once.
        NextStep();
    }

    // 爆炸点清除方式
    void BulletsHit(Vector3 target_pos, List<SkyWarProto.BatLogAffected> affected_list)
    {
        if (IsDivideSkill())
        {
            // affected_list comes from a non-empty group here, so its first entry exists.
            Splash(affected_list[0].cuidHero, target_pos);
        }
        else
        {
            // -1 is passed in place of a uid, so the effects go to target_pos whenever that lookup
            // finds no hero.
            Splash(-1, target_pos);
        }

        // With no Hit config, DelayPalyHited runs with no delay, so HP changes and NextStep are
        // still triggered from this path.
        GameRoot.Instance.StartCoroutine(DelayPalyHited(affected_list));
    }

    // 子弹轨迹清除方式
    void BulletsFly(Vector3 target_pos, List<SkyWarProto.BatLogAffected> affected_list)
    {
        // Without a Move effect, or if its prefab fails to load, the hit lands at once.
        if (m_skill_display.Move.Fx == null || m_skill_display.Move.Fx.Count <= 0)
        {
            BulletsHit(target_pos, affected_list);
        }
        else
        {
            // Only the first Move effect is used as the bullet, with the carrier's facing suffix
            // added.
            Bullet bullet = TCoreSystem<FightFxMgr>.Instance.GetFx<Bullet>(TransFxName(m_skill_display.Move.Fx[0]));
            if (bullet == null)
                BulletsHit(target_pos, affected_list);
            else
                bullet.ActiveBullet(m_carrier.HeroViewComponent.IsoPosition,
                                    target_pos, m_skill_display.Move.Delay * 0.001f,
                                    () =>
                                    {
                                        BulletsHit(target_pos, affected_list);
                                    }
                                    );
        }
    }

    IEnumerator ShootBullets()
    {
        yield return new WaitForSeconds(m_skill_display.Src.Delay * 0.001f);
        if (!FightingState.m_is_playing)
        {
            yield break; 
        }

        // Union skills fire one bullet at the affected camp's midpoint carrying the whole list;
        // divided skills fire one bullet per affected hero carrying that hero's own entries.
        if (!IsDivideSkill())
        {
            int camp_uid = GetAffectedListCampuid(m_buff_trigger.astaffectedList);
            BulletsFly(camp_uid == 0 ? FightHeroData.m_self_mid : FightHeroData.m_enemy_mid, m_buff_trigger.astaffectedList);
        }
        else
        {
            ForEachBatLogAffected(m_buff_trigger.astaffectedList, (List<SkyWarProto.BatLogAffected> chosen_list) =>
            {
                BulletsFly(GetTargetPosByHeroUid(chosen_list[0].cuidHero), chosen_list);
            });
        }
    }

    IEnumerator AimAndShoot()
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
        GameRoot.Instance.StartCoroutine(ShootBullets());
    }
}
