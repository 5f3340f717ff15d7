/*
 * Turns a battle log snapshot into a linked list of playback steps and drives it. The constructor
 * parses astbatOrder into round, hero-action, buff-trigger and buff-remove steps, then appends a
 * final base step whose callback is StopPlay. BeginPlay starts the first step, and each step
 * passes control to the next. InitScene is separate: it plays battle music, loads the position
 * prefab, stores the two camp middle points and creates a hero actor for each occupied map block.
 */
using System;
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

public class FightDisplayMgr
{
    /// <summary>
    /// Invoked by StopPlay when the final step of the list is reached.
    /// </summary>
    private Action m_on_play_over;

    private Dictionary<int, FightHeroData> m_heros = new Dictionary<int, FightHeroData>();

    public FightDisplayMgr(BattleLogSnapshoot battle_data, Action OnPlayOver)
    {
        // m_data must be set before ParseBattleLog, which reads it.
        m_data = battle_data;
        m_on_play_over = OnPlayOver;
        ParseBattleLog();
    }

    public SkyWarProto.BattleLogSnapshoot m_data { get; private set; }
    /// <summary>
    /// Returns the initial battle state, or null when no snapshot was given.
    /// </summary>
    public SkyWarProto.BattleMgrSnapshoot GetInitialData()
    {
        if (m_data != null)
        {
            return m_data.stbattleData;
        }
        else
        {
            return null;
        }
    }

    public FightHeroData GetHeroByID(int id)
    {
        if (m_heros.ContainsKey(id))
        {
            return m_heros[id];
        }
        else
        {
            return null;
        }
    }

    
    /// <summary>
    /// Node order is playback order; the last node is always the StopPlay step appended by
    /// ParseBattleLog.
    /// </summary>
    private LinkedList<FightBaseDisplay> m_bat_play_list = new LinkedList<FightBaseDisplay>();

    private void ParseBattleLog()
    {
        // A null snapshot or order list gives zero entries, leaving only the final stop step.
        int size = m_data != null && m_data.astbatOrder != null ? m_data.astbatOrder.Count : 0;
        BatOrder data = null;
        FightBaseDisplay fd = null;
        // Passed by reference to each buff-trigger display, which records shown indices during
        // playback, so a trigger already played as a child is skipped when its own step comes up.
        List<int> used_buff_index_list = new List<int>();
        for (int i = 0; i < size; i++)
        {
            data = m_data.astbatOrder[i];
            fd = null;
            // unindex selects the record in the list matching the log type, e.g. a round entry
            // with unindex 2 reads astround[2].cid.
            if (data.ceLogType == (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_ROUND)
            {
                FightRoundDisplay d = new FightRoundDisplay();
                d.m_bat_log_type = ENUMBATLOGTYPE.EBATLOGTYPE_ROUND;
                d.m_round = m_data.astround[data.unindex].cid;
                fd = d;
            }
            else if (data.ceLogType == (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_HeroAction)
            {
                FightActionDisplay fa = new FightActionDisplay();
                fa.m_bat_log_type = ENUMBATLOGTYPE.EBATLOGTYPE_HeroAction;
                fa.m_hero_uid = m_data.astheroAction[data.unindex].cuidHero;
                fd = fa;
            }
            // buff trigger会被读取到信息中，并构造显示类。如果该buff作为子buff，会被再次构造显示类，需要记录并剔除之。
            if (data.ceLogType == (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_BuffTigger)
            {
                if (used_buff_index_list.Contains(data.unindex))
                {
                    continue;
                }
                else
                {
                    fd = new FightBuffTriggerDisplay(m_data, data.unindex, used_buff_index_list);
                }
            }
            else if (data.ceLogType == (sbyte)ENUMBATLOGTYPE.EBATLOGTYPE_BuffRemove)
            {
                FightBuffRemoveDisplay buff_remove = new FightBuffRemoveDisplay();
                buff_remove.m_bat_log_type = ENUMBATLOGTYPE.EBATLOGTYPE_BuffRemove;
                buff_remove.m_buff_remove = m_data.astbuffRemove[data.unindex];
                fd = buff_remove;
            }
            // An unknown log type leaves fd null, so the entry is logged and skipped.
            if (fd != null)
            {
                m_bat_play_list.AddLast(fd);
            }
            else
            {
                Debug.LogError("get null display data!!!");
            }
        }
        // Terminal step; its Display calls StopPlay when reached while playing.
        m_bat_play_list.AddLast(new FightBaseDisplay(StopPlay));
    }


    /// <summary>
    /// Restores normal time scale before handing control back through the callback.
    /// </summary>
    public void StopPlay()
    {
        Time.timeScale = 1.0f;
        if(m_on_play_over!=null)
        {
            m_on_play_over();
        }
    }



    /// <summary>
    /// Starts the chain at the first node; steps then run one after another until one hands the
    /// continuation to a skill display or the chain ends.
    /// </summary>
    public void BeginPlay()
    {
        if (m_bat_play_list != null && m_bat_play_list.Count > 0)
        {
            m_bat_play_list.First.Value.Display(m_bat_play_list.First.Next);
        }
    }

    public void InitScene()
    {
        TCoreSystem<AudioSystem>.Instance.PlayBGM(AudioConstant.BGM_BATTLE, 1f);
        GameObject mid_pos_go = TCoreSystem<ResourceManager>.Instance.GetInstantiate("Assets/XGame/Resources/Prefab/MapPosition/fight_position.prefab", typeof(GameObject)) as GameObject;
        InitMiddlePos(mid_pos_go);
        // Training battles skip hero placement; only the music and middle points are set.
        if (m_data.stbattleData.cbatType != (int)SkyWarProto.BATTLETYPE.EBATTLETYPE_TRAIN)
        {
            List<MapBlockItem> map_block = m_data.stbattleData.astmapBlock;
            if (map_block != null)
            {
                int count = map_block.Count;
                for (int i = 0; i < count; i += 1)
                {
                    // A zero uid marks an empty block.
                    if (map_block[i].iuidBatHero != 0)
                    {
                        // The hero snapshot and its first passive-buff record are matched by
                        // battle hero uid; a hero with no passive buff gets null.
                        BatHeroSnapshoot hero_data = m_data.stbattleData.astheros.Find((BatHeroSnapshoot match_hero) => match_hero.iuidBatHero == map_block[i].iuidBatHero);
                        BatLogBuffPassivityAdd hero_passity_buff = m_data.astbuffPassivity.Find((BatLogBuffPassivityAdd buff) => buff.iuidHero == map_block[i].iuidBatHero);
                        if (hero_data != null)
                        {
                            Transform parent = null;
                            // Camp 0 is placed under the self positions and any other camp under
                            // the enemy ones; the node name comes from the block coordinates, e.g.
                            // ix 1, iy 2 gives position_1_2.
                            if (hero_data.ccampUid == 0)
                            {
                                parent = mid_pos_go.transform.Find("self/position_" + map_block[i].ix + "_" + map_block[i].iy);
                            }
                            else
                            {
                                parent = mid_pos_go.transform.Find("enemy/position_" + map_block[i].ix + "_" + map_block[i].iy);
                            }
                            // Blocks with no matching position node are skipped without logging.
                            if (parent == null)
                            {
                                continue;
                            }
                            // The position node and its front child supply the hero's standing
                            // point and hit point.
                            FightHeroData hero = new FightHeroData(
                                parent.GetComponent<Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform>().Position,
                                parent.Find("front").GetComponent<Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform>().Position,
                                hero_data);
                            InitHero(parent, hero, hero_passity_buff);
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("FightDisplayMgr get null MapBlockItem!!!");
            }
        }
    }

    /// <summary>
    /// Sets the static middle points shared by all FightHeroData instances; a missing self/middle
    /// or enemy/middle child throws on GetComponent.
    /// </summary>
    private void InitMiddlePos(GameObject gb)
    {
        Transform child;
        child = gb.transform.Find("self/middle");
        FightHeroData.m_self_mid = child.GetComponent<Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform>().Position;
        child = gb.transform.Find("enemy/middle");
        FightHeroData.m_enemy_mid = child.GetComponent<Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform>().Position;
    }
    private void InitHero(Transform parent, FightHeroData hero, BatLogBuffPassivityAdd buff)
    {
        InitFightHeroPrefab(parent, hero);
        InitBuff(parent, buff);
    }

    /// <summary>
    /// The returned actor is not stored here.
    /// </summary>
    private void InitFightHeroPrefab(Transform parent, FightHeroData hero)
    {
        HeroActor hero_actor = CreateHeroActor(hero);
    }

    /// <summary>
    /// Uses the config id as both hero id and prefab id and the battle uid as serial id; camp 0
    /// faces right, others face left.
    /// </summary>
    public HeroActor CreateHeroActor(FightHeroData hero)
    {
        HeroActorFactory factory = TCoreSystem<ActorManager>.Instance.GetActorFactory(ActorType.Hero) as HeroActorFactory;
        HeroActorCreateParam param = new HeroActorCreateParam();
        param.HeroId = hero.m_net_data.icfgID;
        param.m_SerialID = hero.m_net_data.iuidBatHero;
        param.m_PrefabID = hero.m_net_data.icfgID;
        param.m_ActorData = hero; 

        HeroActor actor = factory.CreateActor(param);
        actor.HeroViewComponent.SetDirection(hero.m_net_data.ccampUid == 0 ? ActorDirection.Right : ActorDirection.Left);
        return actor;
    }

    private void InitBuff(Transform parent, BatLogBuffPassivityAdd buff)
    {
    }
}
