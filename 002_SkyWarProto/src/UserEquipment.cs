/*
 * Represents one owned equipment stack: a UID, its table row, a count kept in the attribute store,
 * and stats copied from the table row. It can be filled from a production snapshot, from a server
 * goods record, or rebuilt from stored attributes. Each path resolves the config id against the
 * global equipment dictionary.
 */
using System;
using zenrelin;
using UnityEngine;
using SkyWarProto;

public class UserEquipment : BaseDrivenDataModel
{
    public int UID
    {
        set;
        get;
    }

    public ResEquipment Equip
    {
        set;
        get;
    }

    /// <summary>
    /// Backed by the attribute store rather than a field, so this value and RefCount are what
    /// InitFromAttributes reads back.
    /// </summary>
    public int Count
    {
        set {
            m_attributes.SetIntAttribute(EquipmentAttributes.Count, value, true);
        }
        get {
            return m_attributes.GetIntAttribute(EquipmentAttributes.Count);
        }
    }

    /**
     *  可用数量 = 总数 - 寄卖数量
     */
    public int AvailableCount {
        // For example, Count 5 with RefCount 2 gives 3.
        get {
            int refCount = m_attributes.GetIntAttribute(EquipmentAttributes.RefCount);
            return Count - refCount;
        }
    }

    public ResHeroAttr m_attr = new ResHeroAttr();
    public int m_sell_price = 0; //出售价格

    /// <summary>
    /// Snapshot items use their config id as both Id and UID and always start with a count of 1. It
    /// returns false when the config id is not in the table, leaving Equip unset so that IsValid is
    /// false.
    /// </summary>
    public bool InitWithDataSnapshot(GoodMakeInfoSnapshot info)
    {
        this.Id = info.iCfgID;
        this.UID = this.Id;
        this.Count = 1; // 默认生成的装备的数量为1
        int equipCfgId = info.iCfgID;
        // Saving the config id lets InitFromAttributes find the table row again later.
        m_attributes.SetIntAttribute(EquipmentAttributes.ConfigId, equipCfgId, true);

        ResEquipment equipment = null;
        if (!TCoreSystem<GameDataMgr>.Instance.cfg_equipDict.TryGetValue(equipCfgId, out equipment))
        {
            Debug.LogError("cannot find a equipment cfg pair with cfgid:" + equipCfgId);
            return false;
        }
        this.Equip = equipment;
        
        m_sell_price = Equip.minSellPrice;
        m_attr.Attack = Equip.physicsAttack;
        m_attr.Health = Equip.health;
        m_attr.Critical = Equip.critical;
        m_attr.Dodge = Equip.dodge;
        m_attr.PhysicsDefense = Equip.physicsDefense;
        m_attr.SkillAttack = Equip.magicAttack;
        m_attr.SkillDefense = Equip.magicDefense;
        m_attr.Speed = Equip.speed;

        return true;
    }

    /// <summary>
    /// Server goods records carry their own UID, count and consigned count; the same config lookup
    /// decides the return value.
    /// </summary>
    public bool InitWithData(GoodInfo goodInfo)
    {
        this.UID = goodInfo.iUidGood;
        this.Id = this.UID;
        this.Count = goodInfo.iCount;
        this.m_attributes.SetIntAttribute(EquipmentAttributes.RefCount, goodInfo.iRefCount, true);
        int equipCfgId = goodInfo.iCfgID;
        m_attributes.SetIntAttribute(EquipmentAttributes.ConfigId, equipCfgId, true);

        ResEquipment equipment = null;
        if (!TCoreSystem<GameDataMgr>.Instance.cfg_equipDict.TryGetValue(equipCfgId, out equipment))
        {
            Debug.LogError("cannot find a equipment cfg pair with cfgid:" + equipCfgId);
            return false;
        }
        this.Equip = equipment;

        m_sell_price = Equip.minSellPrice;
        m_attr.Attack = Equip.physicsAttack;
        m_attr.Health = Equip.health;
        m_attr.Critical = Equip.critical;
        m_attr.Dodge = Equip.dodge;
        m_attr.PhysicsDefense = Equip.physicsDefense;
        m_attr.SkillAttack = Equip.magicAttack;
        m_attr.SkillDefense = Equip.magicDefense;
        m_attr.Speed = Equip.speed;

        return true;
    }

    public override void ResetState()
    {
        base.ResetState();
        this.Equip = null;
        this.UID = 0;
        this.Count = 0;
        this.m_sell_price = 0;
        this.m_attr.Attack = 0;
        this.m_attr.Health = 0;
    }

    /// <summary>
    /// Restores UID from Id, and the count and table row from the saved attributes. A missing
    /// config is logged, and Equip and the stats are then left as they were.
    /// </summary>
    public override void InitFromAttributes()
    {
        this.UID = this.Id;

        int equipCfgId = m_attributes.GetIntAttribute(EquipmentAttributes.ConfigId);
        this.Count = m_attributes.GetIntAttribute(EquipmentAttributes.Count);

        ResEquipment equipment = null;
        if (!TCoreSystem<GameDataMgr>.Instance.cfg_equipDict.TryGetValue(equipCfgId, out equipment))
        {
            Debug.LogError("cannot find a equipment cfg pair with cfgid:" + equipCfgId);
        }
        else
        {
            this.Equip = equipment;

            m_sell_price = Equip.minSellPrice;
            m_attr.Attack = Equip.physicsAttack;
            m_attr.Health = Equip.health;
            m_attr.Critical = Equip.critical;
            m_attr.Dodge = Equip.dodge;
            m_attr.PhysicsDefense = Equip.physicsDefense;
            m_attr.SkillAttack = Equip.magicAttack;
            m_attr.SkillDefense = Equip.magicDefense;
            m_attr.Speed = Equip.speed;
        }
    }

    /// <summary>
    /// Valid once a table row has been resolved.
    /// </summary>
    public override bool IsValid()
    {
        return this.Equip != null;
    }
}
