/*
 * Keeps one hero's client-side state, filled from server data and kept current by per-property
 * server updates and the responses to its own network requests. Config ids are resolved through
 * TableLoader into the ratio and base fields of m_hero_attr and m_combat, and the totals read back
 * from them feed the HP cap, load and combat values. HP and VIT are not stored as live values:
 * each read projects the last server value forward from its refresh timestamp and caps it.
 * Equipment requests go to the server first, and only a successful response changes grooves and
 * recomputes equipment stats, which publishes an attribute-difference event. UpdateCfgAttr must
 * run before UpdateStarAttr and CheckStarLevelLegal, because both depend on m_id and m_id_cfg.
 */
using System.Collections.Generic;
using UnityEngine;
using zenrelin;
using SkyWarProto;

public class Hero
{
    /// <summary>
    /// The -1 defaults on level and star level make the first UpdateLevelAttr/UpdateStarAttr call
    /// with a real value see a change, so its config row always loads.
    /// </summary>
    public int m_uid = -1;
    public int m_id = -1;
    public int m_level = -1;
    public int m_star_level = -1;
    public int m_exp;
    public int m_min_equip_quality;
    /// <summary>
    /// Default equipment: container 0 is selected, with two 8-groove lists. Constructors replace
    /// it, and Hero(int) sets it to null, which makes the equipment getters return 0 or null.
    /// </summary>
    private HeroEquipInfo m_equips = New_HeroEquipInfo();

    /// <summary>
    /// These config rows stay null when their table lookup fails, and Max_Exp, CheckStarLevelLegal
    /// and HasTip all read them.
    /// </summary>
    public ResHero m_id_cfg;
    public ResHeroLevel m_level_cfg;
    public ResHeroWakeUp m_star_cfg;

    /// <summary>
    /// Server snapshots: m_hp and m_vit are the values at their refresh timestamps, not current
    /// values; HP and VIT project them forward.
    /// </summary>
    private int m_hp;
    private int m_time_last_refresh_hp;
    private int m_vit;
    private int m_time_last_refresh_vit;
    private int _m_badly_wounded_time;

    /// <summary>
    /// This class writes only the component fields of these two objects and reads m_total_value
    /// back from them.
    /// </summary>
    public HeroData m_hero_attr = new HeroData();
    public CombatEffectiveness m_combat = new CombatEffectiveness();

    public int m_vit_max
    {
        get { return ConstantData.GetValue(ConstantSystem.TYPE.HERO_VIT_MAX); }
    }
    /// <summary>
    /// Registered by the m_badly_wounded_time setter and set back to null by
    /// OnInjuredStateCompleted when the countdown finishes.
    /// </summary>
    public CountDown InjuredCountDown { get; private set; }

    public int HP
    {
        get { return GetCurHP(); }
    }
    /// <summary>
    /// A zero refresh timestamp returns the stored HP with no regeneration. Otherwise elapsed time
    /// is divided by 60 and clamped at 0, then adds a flat rate plus a share of total Health.
    /// Example: m_hp 100, elapsed 120 → time 2; flat 5, Health 1000, rate 10 → 100 + 10 +
    /// 2×1000×10×0.001 = 130, then capped at Health.
    /// </summary>
    int GetCurHP()
    {
        int hp = 0;
        if (m_time_last_refresh_hp != 0)
        {
            float time = (TCoreSystem<TimerSys>.Instance.GetCurrentDateTime() - m_time_last_refresh_hp) / 60.0f;
            time = (time > 0) ? time : 0;
            hp = Mathf.FloorToInt(m_hp
                + time * ConstantData.GetValue(ConstantSystem.TYPE.HERO_RESERVE_HP_NOT_IN_TOWN)
                + time * m_hero_attr.m_total_value.Health * ConstantData.GetValue(ConstantSystem.TYPE.HERO_RESERVE_HP_IN_TOWN) * 0.001f);
        }
        else
        {
            hp = m_hp;
        }
        if (m_hero_attr == null)
        {
            return 0;
        }
        // Regeneration never lifts HP above the hero's total Health.
        return (hp <= m_hero_attr.m_total_value.Health) ? hp : m_hero_attr.m_total_value.Health;
    }

    public int VIT
    {
        get { return GetCurVIT(); }
    }
    /// <summary>
    /// Elapsed time is divided by 3600 and multiplied by the per-hour gain, then floored. Example:
    /// m_vit 10, elapsed 7200, gain 6 → 10 + 12 = 22, then capped at m_vit_max. No zero-timestamp
    /// check is made here.
    /// </summary>
    int GetCurVIT()
    {
        int vit = Mathf.FloorToInt(m_vit + (TCoreSystem<TimerSys>.Instance.GetCurrentDateTime() - m_time_last_refresh_vit) / 3600.0f * ConstantData.GetValue(ConstantSystem.TYPE.HERO_VIT_GAIN_PER_HOUR));

        // A zero maximum makes VIT read as 0 whatever was accrued.
        if (m_vit_max == 0)
        {
            return 0;
        }

        return (vit <= m_vit_max) ? vit : m_vit_max;
    }

    public int HeroWakeUpID
    {
        get { return GetHeroWakeUpID(m_id, m_star_level); }
    }
    /// <summary>
    /// Packs the config id and star level into a wake-up table key: id 105, star 3 → 1053. Star
    /// levels of 10 or more overlap the next id's keys (105, 13 → 1063 = 106, 3).
    /// </summary>
    public int GetHeroWakeUpID(int id, int star_level)
    {
        return id * 10 + star_level;
    }

    /// <summary>
    /// Selected equipment container id; 0 when the hero has no equipment info.
    /// </summary>
    public int m_suit
    {
        get
        {
            if (m_equips == null)
            {
                return 0;
            }
            return m_equips.iSelContainerID;
        }
    }
    /// <summary>
    /// Container 0 maps to astGrooveList and any other id to astGrooveList2. The returned list is
    /// the live one, so SetEquip edits stored state.
    /// </summary>
    public List<EquipGrooveInfo> m_use_equips
    {
        get
        {
            if (m_equips == null)
            {
                return null;
            }
            return (m_equips.iSelContainerID != 0) ? m_equips.astGrooveList2 : m_equips.astGrooveList;
        }
    }
    /// <summary>
    /// Both Exp values are per-mille factors. Example: 200 × 1500 × 0.001 = 300, truncated to int.
    /// Returns 0 while either config row is missing.
    /// </summary>
    public int Max_Exp
    {
        get
        {
            if (m_id_cfg != null && m_level_cfg != null)
            {
                return (int)((float)m_id_cfg.Exp * (float)m_level_cfg.Exp * 0.001f);
            }
            return 0;
        }
    }

    public int m_badly_wounded_time
    {
        get
        {
            return _m_badly_wounded_time;
        }
        // Constructors also assign through this setter, so building a hero with a running wound
        // time registers a countdown and publishes the event.
        set
        {
            if (_m_badly_wounded_time != value)
            {
                _m_badly_wounded_time = value;

                // m_wounded_left_time reads the value just stored, so the assignment above must
                // come first. An existing countdown is unregistered before a new one replaces it.
                if (m_wounded_left_time > 0)
                {
                    if (InjuredCountDown != null)
                    {
                        TCoreSystem<CountdownSys>.Instance.UnRegister(InjuredCountDown);
                    }
                    InjuredCountDown = TCoreSystem<CountdownSys>.Instance.Register(m_wounded_left_time, 1);
                    InjuredCountDown.onComplete += OnInjuredStateCompleted;
                    RefreshHeroWoundedTimeEvent evt = GameEvents.Get<RefreshHeroWoundedTimeEvent>();
                    evt.hero = this;

                    TCoreSystem<EventSys>.Instance.Publish(evt);
                }
            }
        }
    }
    /// <summary>
    /// The wound cooldown constant minus time elapsed since the wound on the CountdownSys clock,
    /// rounded. Example: CD 600, now 1000, wound 700 → 300. The result goes negative once the
    /// cooldown has passed.
    /// </summary>
    public int m_wounded_left_time
    {
        get
        {
            return Mathf.RoundToInt(ConstantData.GetValue(ConstantSystem.TYPE.HERO_WOUNDED_CD) - (TCoreSystem<CountdownSys>.Instance.GetCurrentTime() - m_badly_wounded_time));
        }
    }

    /// <summary>
    /// Needs m_id_cfg to be non-null. It only logs and leaves the star level unchanged.
    /// </summary>
    void CheckStarLevelLegal()
    {
        if (m_star_level < m_id_cfg.Star)
        {
            Debug.LogError("star level is wrong! smaller than min star level!");
        }
    }
    static HeroEquipInfo New_HeroEquipInfo()
    {
        HeroEquipInfo info = new HeroEquipInfo();
        info.iSelContainerID = 0;
        info.astGrooveList = New_GrooveList();
        info.astGrooveList2 = New_GrooveList();
        return info;
    }
    /// <summary>
    /// Builds 8 empty grooves whose iUidGroove equals their index 0–7. Equip uid 0 marks an empty
    /// groove everywhere in this class.
    /// </summary>
    static List<EquipGrooveInfo> New_GrooveList()
    {
        List<EquipGrooveInfo> list = new List<EquipGrooveInfo>();
        for (int k = 0; k < 8; ++k)
        {
            EquipGrooveInfo groove = new EquipGrooveInfo();
            groove.iUidGroove = k;
            groove.iUidEquip = 0;
            list.Add(groove);
        }
        return list;
    }

    /// <summary>
    /// Set value by info from network.
    /// </summary>
    public Hero(HeroInfo net_data, HeroEquipInfo equips = null)
    {
        // Field values are copied raw. The wound time goes through its setter, so a countdown may
        // be registered.
        m_uid = net_data.iUidHero;
        m_hp = net_data.iHP;
        m_vit = net_data.iVIT;
        m_exp = net_data.iExp;
        m_badly_wounded_time = (int)net_data.uiTimeHPBadlyWounded;
        m_time_last_refresh_hp = (int)net_data.uiTimeLastRefreshHP;
        m_time_last_refresh_vit = (int)net_data.uiTimeLastRefreshVIT;
        // A missing equipment argument gets fresh empty containers rather than null, so equipment
        // methods work on this hero.
        m_equips = (equips != null) ? equips : New_HeroEquipInfo();

        // The order matters: the config sets m_id for the wake-up key, and CheckStarLevelLegal
        // needs m_id_cfg.
        UpdateCfgAttr(net_data.iCfgID);
        UpdateLevelAttr(net_data.iLevel);
        UpdateStarAttr(net_data.iStarLevel);
        UpdateEquipsAttr();
        CheckStarLevelLegal();
    }
    public Hero(int cfg_id)
    {
        // The config id doubles as uid here. With null equipment, UpdateEquipsAttr returns early,
        // and level and star setup are skipped if the config is missing.
        m_uid = cfg_id;
        m_equips = null;

        UpdateCfgAttr(cfg_id);
        if (m_id_cfg != null)
        {
            UpdateLevelAttr(1);
            // Starting at the config's minimum star means CheckStarLevelLegal cannot log.
            UpdateStarAttr(m_id_cfg.Star);
            UpdateEquipsAttr();
            CheckStarLevelLegal();
        }
    }
    public Hero()
    {
        // Only loads the level-1 row. m_id stays -1, and the id and star configs stay null.
        UpdateLevelAttr(1);
    }
    public Hero(Hero hero)
    {
        m_uid = hero.m_uid;
        m_hp = hero.m_hp;
        m_vit = hero.m_vit;
        m_exp = hero.m_exp;
        m_badly_wounded_time = hero.m_badly_wounded_time;
        m_time_last_refresh_hp = hero.m_time_last_refresh_hp;
        m_time_last_refresh_vit = hero.m_time_last_refresh_vit;
        // Shares the same equipment object, so groove or container changes through either hero
        // show in both.
        m_equips = hero.m_equips;

        // Config rows are looked up again by id, so this copy's m_hero_attr and m_combat are
        // rebuilt from tables rather than copied.
        UpdateCfgAttr(hero.m_id);
        UpdateLevelAttr(hero.m_level);
        UpdateStarAttr(hero.m_star_level);
        UpdateEquipsAttr();
        CheckStarLevelLegal();
    }

    public void UpdateCfgAttr(int id)
    {
        // m_id is set even when the lookup fails, and the earlier ratio fields are then left as
        // they were.
        m_id = id;

        m_id_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(m_id) as ResHero;
        if (m_id_cfg == null)
        {
            Debug.LogError("Hero.xls doesn't have id " + m_id);
            return;
        }

        m_hero_attr.m_id_cfg_ratio = new HeroAttribute(m_id_cfg.Ratio);	// 英雄系数
        m_combat.m_id_cfg_ratio = m_id_cfg.Score * 0.001f;							// 英雄战力系数

        // The quality ratio comes from a constant indexed at HERO_QUALITY_BEGIN + QualityID,
        // per-mille: 1200 → 1.2.
        m_hero_attr.m_quality_ratio = ConstantData.GetValue((int)ConstantSystem.TYPE.HERO_QUALITY_BEGIN + m_id_cfg.QualityID) * 0.001f;	// 品质系数
        m_combat.m_quality_ratio = m_hero_attr.m_quality_ratio;
    }
    public void UpdateLevelAttr(int level)
    {
        // When the level is unchanged nothing reloads. On a failed lookup m_level is still
        // updated, so a retry with the same level is skipped and m_level_cfg stays null.
        if (m_level != level)
        {
            m_level = level;
            m_level_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroLevelList>(level) as ResHeroLevel;
            if (m_level_cfg == null)
            {
                Debug.LogError("HeroLevel.xls doesn't have id " + level);
                return;
            }
            m_hero_attr.m_level_base_attr = new HeroAttribute(m_level_cfg.Attr);	// 升级基础属性
            m_combat.m_level_base_combat = m_level_cfg.Score;				// 升级基础战力
        }
    }

    public void UpdateStarAttr(int star_level)
    {
        // Like level updates, this runs only on change. A missing wake-up row returns silently and
        // keeps the previous star ratio and skill combat.
        if (m_star_level != star_level)
        {
            m_star_level = star_level;

            m_star_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroWakeUpList>(HeroWakeUpID) as ResHeroWakeUp;
            if (m_star_cfg == null)
            {
                return;
            }

            m_hero_attr.m_star_ratio = m_star_cfg.AttrRatio * 0.001f;
            m_combat.m_star_ratio = m_hero_attr.m_star_ratio;
            m_combat.m_skill_combat = m_star_cfg.CombatAdd;
        }
    }

    /// <summary>
    /// Rebuilds equipment stats from the active groove list. It sums the nine stats and scores of
    /// all worn items. A suit ratio applies when enough items are worn, and it comes from the suit
    /// row keyed by the lowest item quality. The change from the previous effective value is then
    /// published.
    /// </summary>
    public void UpdateEquipsAttr()
    {
        if (m_use_equips == null)
        {
            return;
        }

        int score = 0;
        HeroAttribute total_attr = new HeroAttribute();

        // The previous effective equipment stats are captured before overwriting, so the event can
        // carry the difference.
        HeroAttribute old_attr = m_hero_attr.m_equip_base_attr * m_hero_attr.m_equip_suit_ratio;

        UserEquipment equip;
        // 9999 means no item was counted yet; any real quality replaces it.
        int min_quality = 9999;
        int total_suit_equips = 0;
        for (int k = 0; k < m_use_equips.Count; ++k)
        {
            if (m_use_equips[k].iUidEquip == 0)
            {
                continue;
            }
            // A uid missing from EquipmentSys is logged and skipped, so it neither adds stats nor
            // counts toward the suit.
            equip = TCoreSystem<EquipmentSys>.Instance.GetUserEquip(m_use_equips[k].iUidEquip);
            if (equip == null)
            {
                Debug.LogError("EquipStore doesn't have equip uid " + m_use_equips[k].iUidEquip);
                continue;
            }

            total_attr.Health += equip.Equip.health;
            total_attr.Attack += equip.Equip.physicsAttack;
            total_attr.SkillAttack += equip.Equip.magicAttack;
            total_attr.PhysicsDefense += equip.Equip.physicsDefense;
            total_attr.SkillDefense += equip.Equip.magicDefense;
            total_attr.Critical += equip.Equip.critical;
            total_attr.Dodge += equip.Equip.dodge;
            total_attr.Speed += equip.Equip.speed;
            total_attr.Load += equip.Equip.load;

            score += equip.Equip.score;
            min_quality = (min_quality > equip.Equip.qualityID) ? equip.Equip.qualityID : min_quality;
            total_suit_equips++;
        }
        m_hero_attr.m_equip_base_attr = total_attr;
        m_combat.m_equip_base_combat = score;

        // Example: qualities 3, 4, 5 with a match constant of 3 → suit row 3; Properties 1100 →
        // ratio 1.1.
        if (total_suit_equips >= ConstantData.GetValue(ConstantSystem.TYPE.HERO_SUIT_MATCH))
        {
            ResEquipSuit suit = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSuitList>(min_quality) as ResEquipSuit;
            if (suit != null)
            {
                m_hero_attr.m_equip_suit_ratio = suit.Properties * 0.001f;
                m_combat.m_equip_suit_ratio = suit.Properties * 0.001f;
            }
            else
            {
                // This branch resets both the attribute ratio and the combat ratio.
                m_hero_attr.m_equip_suit_ratio = 1.0f;
                m_combat.m_equip_suit_ratio = 1.0f;
            }
            // 9999 can only remain if no item was counted, and it is stored as 0.
            m_min_equip_quality = (min_quality != 9999) ? min_quality : 0;
        }
        else
        {
            m_hero_attr.m_equip_suit_ratio = 1.0f;
            m_combat.m_equip_suit_ratio = 1.0f;
            m_min_equip_quality = 0;
        }
        // Published on every call, even when the difference is all zeros.
        PopAttrChangeTip(old_attr, m_hero_attr.m_equip_base_attr * m_hero_attr.m_equip_suit_ratio);
    }

    void PopAttrChangeTip(HeroAttribute old_attr, HeroAttribute new_attr)
    {
        HeroAttrChangeEvt evt = GameEvents.Get<HeroAttrChangeEvt>();
        // If either side is null, operator - returns the other operand as it is.
        evt.attr = new_attr - old_attr;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    /// <summary>
    /// Matches grooves by iUidGroove, not list position. It does not recompute stats; ChangeEquip
    /// pairs it with UpdateEquipsAttr.
    /// </summary>
    public void SetEquip(int equip_index, int equip_uid)
    {
        if (m_use_equips == null)
        {
            return;
        }
        for (int k = 0; k < m_use_equips.Count; ++k)
        {
            if (equip_index == m_use_equips[k].iUidGroove)
            {
                m_use_equips[k].iUidEquip = equip_uid;
            }
        }
    }
    /// <summary>
    /// Only switches the container; stats are recomputed by ChangeEquipSuit. m_equips must be
    /// non-null here.
    /// </summary>
    public void SetEquipSuit(int sel_container_id)
    {
        m_equips.iSelContainerID = sel_container_id;
    }
    public bool CheckSuitCanChange(int sel_container_id)
    {
        if (m_equips.iSelContainerID != sel_container_id)
        {
            return true;
        }
        return false;
    }

    public bool IsTired
    {
        // Uses projected VIT, so a hero stops being tired once enough time passes, without any
        // server update.
        get { return VIT < TCoreSystem<HeroSys>.Instance.TiredMinVIT; }
    }

    public bool IsWounded
    {
        get
        {
            // A zero wound time means never wounded. Otherwise the hero is wounded until the
            // remaining cooldown reaches 0.
            if (m_badly_wounded_time > 0)
            {
                if (m_wounded_left_time <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    void OnInjuredStateCompleted(object context)
    {
        // Dropping the reference stops the setter from unregistering a countdown that has already
        // finished.
        InjuredCountDown = null;
    }

    public int GetCE()
    {
        // Outside a troop the raw combat total is returned.
        Troop troop = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(this);
        if (troop == null)
        {
            return m_combat.m_total_value;
        }
        int prop = troop.GetBuffProp();
        // The troop buff is per-mille: total 5000, prop 200 → 5000 × 1200 / 1000 = 6000, rounded.
        return Mathf.RoundToInt(m_combat.m_total_value * (prop + 1000) / 1000.0f);
    }

    public bool CheckUserEquipSlotEquiped(SkyWarProto.ENUMSLOT slot)
    {
        if (m_use_equips == null)
        {
            return false;
        }
        for (int k = 0; k < m_use_equips.Count; ++k)
        {
            // The slot enum value is compared with groove uids. A slot with no groove, or an empty
            // groove, both give false.
            if (m_use_equips[k].iUidGroove == (int)slot)
            {
                if (m_use_equips[k].iUidEquip == 0)
                {
                    return false;
                }
                return true;
            }
        }
        return false;
    }
    public UserEquipment GetUserEquipBySlot(SkyWarProto.ENUMSLOT slot)
    {
        if (m_use_equips == null)
        {
            return null;
        }
        for (int k = 0; k < m_use_equips.Count; ++k)
        {
            if (m_use_equips[k].iUidGroove == (int)slot)
            {
                // An empty groove passes uid 0 to GetUserEquip.
                return TCoreSystem<EquipmentSys>.Instance.GetUserEquip(m_use_equips[k].iUidEquip);
            }
        }
        return null;
    }

    public void UpdateByServer(SkyWarProto.ProList pro_list)
    {
        // A null list is ignored; otherwise entries apply in list order.
        if (null == pro_list.astProInt)
        {
            return;
        }
        for (int i = 0; i < pro_list.astProInt.Count; i++)
        {
            UpdateSpecificallyByServer(pro_list.astProInt[i]);
        }
    }

    void UpdateSpecificallyByServer(ProInt pro_int)
    {
        if (null == pro_int)
        {
            return;
        }
        // Unlisted property ids are ignored. Id, level and star go through the update methods so
        // derived ratios refresh. Changing the id does not reload the wake-up row unless a
        // different star level follows, and equipment stats are not recomputed here.
        switch (pro_int.iIDPro)
        {
            case (int)enPROPERTY_TYPE.PRO_ROLE_CONFIG_ID:
                m_uid = pro_int.iValInt;
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_CUR_ID:
                UpdateCfgAttr(pro_int.iValInt);
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_LEVEL:
                UpdateLevelAttr(pro_int.iValInt);
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_STAR_LEVEL:
                UpdateStarAttr(pro_int.iValInt);
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_HP:
                // Raw HP/VIT and their timestamps move the base that the HP and VIT projections
                // start from.
                m_hp = pro_int.iValInt;
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_HP_TIME_START:
                m_time_last_refresh_hp = pro_int.iValInt;
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_VIT:
                m_vit = pro_int.iValInt;
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_VIT_TIME_START:
                m_time_last_refresh_vit = pro_int.iValInt;
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_EXP:
                m_exp = pro_int.iValInt;
                break;

            case (int)enPROPERTY_TYPE.PRO_HERO_HP_BADLY_WOUNDED_TIME:
                // Routed through the setter, so the injury countdown and wound event follow.
                m_badly_wounded_time = pro_int.iValInt;
                break;
        }
    }

    /* about upgrade star level */
    public bool CheckCanStarLvUp()
    {
        // Despite its name, is_hammer_enough turns true when any cost entry is short. The method
        // therefore returns true only when every cost is covered, and also when the cost list is
        // empty.
        bool is_hammer_enough = false;

        ResHeroWakeUp res = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroWakeUpList>(HeroWakeUpID) as ResHeroWakeUp;
        for (int k = 0; k < res.Cost.Count; ++k)
        {
            if (TCoreSystem<BagSys>.Instance.GetItemNumByID(res.Cost[k].id) < res.Cost[k].num)
            {
                is_hammer_enough = true;
            }
        }

        return !is_hammer_enough;
    }
    public bool CheckCanUseEquip(int equip_index, int equip_uid)
    {
        // Uses the hero's slot config to check whether the item's type is among the types allowed
        // at equip_index.
        ResHero info = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(m_id) as ResHero;
        ResEquipSlot slot_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSlotList>(info.Slot) as ResEquipSlot;
        ResEquipment on_equip = TCoreSystem<EquipmentSys>.Instance.GetUserEquip(equip_uid).Equip;
        if (CheckEquipSlot(slot_info.Slot[equip_index], on_equip.type))
        {
            return true;
        }
        return false;
    }
    bool CheckEquipSlot(ResSlotType slot_types, int equip_type)
    {
        // A missing or empty type list allows nothing.
        if (slot_types == null || slot_types.type.Count <= 0)
        {
            return false;
        }
        for (int k = 0; k < slot_types.type.Count; ++k)
        {
            if (slot_types.type[k] == equip_type)
            {
                return true;
            }
        }
        return false;
    }
    void ChangeEquip(int equip_index, int equip_uid)
    {
        // Setting before recomputing means the attribute event reflects the new groove.
        SetEquip(equip_index, equip_uid);

        UpdateEquipsAttr();
    }
    void ChangeEquipSuit(int suit_id)
    {
        SetEquipSuit(suit_id);

        UpdateEquipsAttr();
    }

    void OnStarLvUp(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        // Any failure or missing response body is logged and leaves the hero unchanged.
        if (result != CSMsgResult.Succeed
            || msg == null
            || msg.stBody == null
            || msg.stBody.stHeroStarUpLevelRsp == null)
        {
            Debug.LogError("received CS_MSGID_HERO_STARUPLEVEL_RSP but wrong!!!");
            return;
        }

        // The new star level comes from the response, not from a local increment.
        UpdateStarAttr(msg.stBody.stHeroStarUpLevelRsp.iCurStarLevel);
        // Fire Event
        HeroRefreshEvt evt = GameEvents.Get<HeroRefreshEvt>();
        evt.hero_uid = msg.stBody.stHeroStarUpLevelRsp.iUidHero;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }
    void OnEquipOn(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        if (result != CSMsgResult.Succeed
            || msg == null
            || msg.stBody == null
            || msg.stBody.stEquipPutOnRsp == null)
        {
            Debug.LogError("received CS_MSGID_EQUIP_PUTON_RSP but wrong!!!");
            return;
        }
        // Groove index and equip uid come from the response, not from the original request.
        ChangeEquip(msg.stBody.stEquipPutOnRsp.iEquipIdx, msg.stBody.stEquipPutOnRsp.iUidEquip);
    }
    void OnEquipOff(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        if (result != CSMsgResult.Succeed
            || msg == null
            || msg.stBody == null
            || msg.stBody.stEquipPutOffRsp == null)
        {
            Debug.LogError("received CS_MSGID_EQUIP_PUTOFF_RSP but wrong!!!");
            return;
        }
        // Uid 0 empties the groove named in the response.
        ChangeEquip(msg.stBody.stEquipPutOffRsp.iEquipIdx, 0);
    }
    void OnEquipSwitched(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        if (result != CSMsgResult.Succeed
            || msg == null
            || msg.stBody == null
            || msg.stBody.stEquipSwitchAllRsp == null)
        {
            Debug.LogError("received CS_MSGID_EQUIP_SWITCHALL_REQ but wrong!!!");
            return;
        }
        ChangeEquipSuit(msg.stBody.stEquipSwitchAllRsp.iSelContainerID);
    }

    /// <summary>
    /// Star-up is checked locally first and only sent when every cost item suffices.
    /// window_callback runs after the handler even when the response failed.
    /// </summary>
    public void StarLvUp(GameObject window_object, System.Action window_callback = null)
    {
        if (CheckCanStarLvUp() == false)
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText((int)TextEnum.TXT_HERO_CONDITION_ERROR));
            return;
        }

        SkyWarProto.CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)SkyWarProto.enMSGID.CS_MSGID_HERO_STARUPLEVEL_REQ);
        msg.stBody.stHeroStarUpLevelReq.iUidHero = m_uid;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, new MsgProcessCallback(
        (CSMsgResult result, SkyWarProto.CSMsg recv_msg) =>
        {
            OnStarLvUp(result, recv_msg);
            if (window_callback != null)
            {
                window_callback();
            }

        }), window_object, NetConnectionType.GameServer);
    }
    public void EquipOn(GameObject window_object, SkyWarProto.ENUMSLOT equip_index, int equip_uid, System.Action window_callback = null)
    {
        // The type check runs locally before any request is sent. The slot enum is cast to int as
        // the groove index.
        if (false == CheckCanUseEquip((int)equip_index, equip_uid))
        {
            TCoreSystem<UISys>.Instance.ShowTip("wrong equip type!!!");
            return;
        }

        SkyWarProto.CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)SkyWarProto.enMSGID.CS_MSGID_EQUIP_PUTON_REQ);
        msg.stBody.stEquipPutOnReq.iEquipIdx = (int)equip_index;
        msg.stBody.stEquipPutOnReq.iUidEquip = equip_uid;
        msg.stBody.stEquipPutOnReq.iUidHero = m_uid;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, new MsgProcessCallback(
        (CSMsgResult result, SkyWarProto.CSMsg recv_msg) =>
        {
            OnEquipOn(result, recv_msg);
            if (window_callback != null)
            {
                window_callback();
            }

        }), window_object, NetConnectionType.GameServer);
    }
    public void EquipOff(GameObject window_object, SkyWarProto.ENUMSLOT equip_index, int equip_uid, System.Action window_callback = null)
    {
        // No local check is made. The response handler empties the groove using the index echoed
        // back.
        SkyWarProto.CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)SkyWarProto.enMSGID.CS_MSGID_EQUIP_PUTOFF_REQ);
        msg.stBody.stEquipPutOffReq.iUidHero = m_uid;
        msg.stBody.stEquipPutOffReq.iEquipIdx = (int)equip_index;
        msg.stBody.stEquipPutOffReq.iUidEquip = equip_uid;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, new MsgProcessCallback(
        (CSMsgResult result, SkyWarProto.CSMsg recv_msg) =>
        {
            OnEquipOff(result, recv_msg);
            if (window_callback != null)
            {
                window_callback();
            }

        }), window_object, NetConnectionType.GameServer);
    }
    public void SwitchEquipAll(GameObject window_object, int sel_container_id, System.Action window_callback = null)
    {
        // The active container changes only when the response arrives.
        SkyWarProto.CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)SkyWarProto.enMSGID.CS_MSGID_EQUIP_SWITCHALL_REQ);
        msg.stBody.stEquipSwitchAllReq.iUidHero = m_uid;
        msg.stBody.stEquipSwitchAllReq.iSelContainerID = sel_container_id;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, new MsgProcessCallback(
        (CSMsgResult result, SkyWarProto.CSMsg recv_msg) =>
        {
            OnEquipSwitched(result, recv_msg);
            if (window_callback != null)
            {
                window_callback();
            }

        }), window_object, NetConnectionType.GameServer);
    }

    public bool HasTip()
    {
        // Slot indices 0..Count−1 are cast to ENUMSLOT, so enum values are taken to equal slot
        // positions. The first slot with a tip returns true.
        ResEquipSlot equip_slot_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSlotList>(m_id_cfg.Slot) as ResEquipSlot;
        for (int k = 0; k < equip_slot_cfg.Slot.Count; ++k)
        {
            if (HasTipBySlot((SkyWarProto.ENUMSLOT)k))
            {
                return true;
            }
        }
        return false;
    }
    public bool HasTipBySlot(SkyWarProto.ENUMSLOT slot)
    {
        bool has_tip = false;

        HashSet<int> type_set = new HashSet<int>();
        ResEquipSlot equip_slot_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSlotList>(m_id_cfg.Slot) as ResEquipSlot;
        int slot_i = (int)slot;
        // Types are collected only for an existing, level-unlocked, empty slot. Otherwise the set
        // stays empty but is still passed on.
        if (equip_slot_cfg != null
            && equip_slot_cfg.Slot.Count > slot_i
            && m_level >= equip_slot_cfg.Slot[slot_i].UnlockLevel
            && (false == CheckUserEquipSlotEquiped(slot)))
        {
            for (int k = 0; k < equip_slot_cfg.Slot[slot_i].type.Count; ++k)
            {
                type_set.Add(equip_slot_cfg.Slot[slot_i].type[k]);
            }
        }

        List<UserEquipment> user_equip_list = TCoreSystem<EquipmentSys>.Instance.GetEquipmentsBySubTypes(type_set);
        if (user_equip_list != null && user_equip_list.Count > 0)
        {
            // A tip needs at least one returned item whose level does not exceed the hero's.
            UserEquipment user_equip = user_equip_list.Find(delegate(UserEquipment ueq) { return ueq.Equip.level <= m_level; });
            has_tip = (user_equip != null);
        }

        return has_tip;
    }

    public int GetLoads(bool isGold = false)
    {
        // A wounded hero yields the fixed constant instead of the load formula.
        if (IsWounded)
            return ConstantData.GetValue((int)ConstantSystem.TYPE.WOUNDED_CLEAR_NODE);

        // Example: Load 100, HP 50%, HERO_LOAD_MIN 1000 → 100 × 0.5 × 1000 × 0.001 = 50. A box
        // constant of 2 then gives 100, floored.
        float loads = (float)m_hero_attr.m_total_value.Load * GetCurrentHpPercent() * ConstantData.GetValue((int)ConstantSystem.TYPE.HERO_LOAD_MIN) * 0.001f;
        if (isGold)
            loads *= ConstantData.GetValue((int)ConstantSystem.TYPE.HERO_GOLDBOX_MIN);
        else
            loads *= ConstantData.GetValue((int)ConstantSystem.TYPE.HERO_TREASURE_BOX);

        return Mathf.FloorToInt(loads);
    }

    float GetCurrentHpPercent()
    {
        // Float division: a total Health of 0 gives infinity or NaN instead of throwing.
        return (float)GetCurHP() / m_hero_attr.m_total_value.Health;
    }
}
