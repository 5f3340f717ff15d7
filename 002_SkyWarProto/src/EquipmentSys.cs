/*
 * Holds the player's owned equipment, backed by the EquipMgr data manager, and turns the manager's
 * add, remove and update callbacks into game events. A second map, from equipment config id to
 * owned record, answers count queries by config. Initialize must run first: it fetches the
 * manager, hooks its callbacks, creates the map and builds the type index that GetCfgWithType
 * reads.
 */
using System;
using System.Collections.Generic;
using zenrelin;
using SkyWarProto;
using UnityEngine;

[RegisterSystem(typeof(EquipmentSys))]
public class EquipmentSys : TCoreSystem<EquipmentSys>, IInitializeable
{
    private EquipMgr m_equipMgr;
    
    /// <summary>
    /// Filled and emptied only by the manager callbacks, so it holds at most one record per
    /// Equip.ID; Dictionary.Add in OnAddUserEquip throws if a second record with the same config id
    /// arrives.
    /// </summary>
    public Dictionary<int, UserEquipment> m_equip2UserEquipMap; //key = cfgid, value = user_equipment， 1对1

    public void Initialize()
    {
        m_equipMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<EquipMgr>((int)AccountDrivenType.Equipment);
        this.m_equipMgr.onAddData += this.OnAddUserEquip;
        this.m_equipMgr.onRemoveData += this.OnRemoveUserEquip;
        this.m_equipMgr.onUpdateData += this.OnUpdateUserEquip;
        // Indexes the equipment table by its type column under the name equip_type_map, which
        // GetCfgWithType looks up.
        TCoreSystem<TableLoader>.Instance.GenMap<ResEquipmentList>("equip_type_map", "type");
        TCoreSystem<TableLoader>.Instance.GetTable<ResEquipmentList>();

        m_equip2UserEquipMap = new Dictionary<int, UserEquipment>();
        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentPickedEvent>(this.OnUserEqupmentPickedEvent);
    }

    public void UnInitialize()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentPickedEvent>(this.OnUserEqupmentPickedEvent);
    }

    void OnUserEqupmentPickedEvent(UserEquipmentPickedEvent evt)
    {
    }

    /// <summary>
    /// Returns a manager-created record that callers such as InitFactoryInfo fill in with one of
    /// its Init methods.
    /// </summary>
    public UserEquipment CreateEquip()
    {
        return m_equipMgr.Create(0);
    }

    public List<ResEquipment> GetAllEquipments()
    {
        return TCoreSystem<GameDataMgr>.Instance.cfg_equipList;
    }

    /// <summary>
    /// Returns null when the config dictionary is not loaded or the id is absent; an absent id is
    /// also logged.
    /// </summary>
    public ResEquipment GetEquipCfg(int equipId)  //通过config id 获取 静态表
    {
        var dict = TCoreSystem<GameDataMgr>.Instance.cfg_equipDict;
        if (dict == null) return null;

        if (!dict.ContainsKey(equipId))
        {
            Debug.LogError("equipId not exist:" + equipId);
            return null;
        }

        return dict[equipId];
    }

    public ResEquipment GetCfgWithType(int type)      //通过type通过静态表获取信息
    {
        ResEquipment equip = TCoreSystem<TableLoader>.Instance.GetEntryFromMap("equip_type_map", type) as ResEquipment;
        if (equip != null)
        {
            return equip;
        }
        return null;
    }

	public List<UserEquipment> GetAllUserEquipments()   //获取武器
	{
		return m_equipMgr.GetList(false);
	}

    /**
     *  查找指定子类型（typesSet）的装备
     */
    public List<UserEquipment> GetEquipmentsBySubTypes(HashSet<int> typesSet)
    {
        // A null list is passed through as null and a null filter returns everything unfiltered.
        // Otherwise only items of a listed type with an available count above 0 are kept.
        List<UserEquipment> dataList = m_equipMgr.GetList(false);
        if (dataList == null)
        {
            return null;
        }

        if (typesSet == null)
        {
            Debug.LogError("filter set is null");
            return dataList;
        }

        List<UserEquipment> filterResult = new List<UserEquipment>();
        for (int i = 0; i < dataList.Count; ++i)
        {
            var equip = dataList[i];
            if (typesSet.Contains(equip.Equip.type))
            {
                // The count comes from the config-keyed map, not from this record, so it reflects
                // whichever record is stored under Equip.ID.
                int num = GetNumberOfEquip(equip.Equip);
                if (num > 0)
                {
                    filterResult.Add(equip);
                }
            }
        }

        return filterResult;
    }

    /**
     *  根据静态表的配置id+quality生成的所有装备
     */
    public int GetNumberOfEquip(ResEquipment e)
    {
        // Available count, meaning total minus consigned, of the record for this config, or 0 when
        // none is owned.
        UserEquipment equip = null;
        if (m_equip2UserEquipMap.TryGetValue(e.ID, out equip))
        {
            return equip.AvailableCount;
        }
        return 0;
    }

    /**
     *  获取装备等级
     */
    public int GetEquipLevel(UserEquipment e)
    {
        // 默认等级为1
        return 1;
    }

    public bool Contains(UserEquipment e)
    {
        UserEquipment equip = GetUserEquip(e.UID);
        return equip != null;
    }

    public UserEquipment GetUserEquip(int uid)
    {
        return m_equipMgr.Get(uid);
    }

    /// <summary>
    /// Manager add callback. It indexes the record by config id before announcing it, so listeners
    /// can already query GetNumberOfEquip.
    /// </summary>
    void OnAddUserEquip(UserEquipment e)
    {
        m_equip2UserEquipMap.Add(e.Equip.ID, e);

        UserEquipmentAddEvent evt = GameEvents.Get<UserEquipmentAddEvent>();
        evt.Equip = e;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    private void OnRemoveUserEquip(UserEquipment e)
    {
        m_equip2UserEquipMap.Remove(e.Equip.ID);

        UserEquipmentRemoveEvent evt = GameEvents.Get<UserEquipmentRemoveEvent>();
        evt.Equip = e;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    void OnUpdateUserEquip(UserEquipment e)
    {
        UserEquipmentUpdateEvent evt = GameEvents.Get<UserEquipmentUpdateEvent>();
        evt.Equip = e;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    /// <summary>
    /// Subtracts count and removes the record from the manager once the count reaches zero or
    /// below: Count 3 minus 1 leaves 2, while Count 3 minus 3 removes it.
    /// </summary>
    public void RemoveUserEquipment(UserEquipment e, int count)
    {
        e.Count -= count;

        if (e.Count <= 0)
        {
            m_equipMgr.Remove(e);
        }
    }

    /// <summary>
    /// Merges by UID: an existing record with the same UID gains e.Count and e itself is not
    /// stored; otherwise e is added to the manager.
    /// </summary>
    public void StoreUserEquipment(UserEquipment e)
    {
        UnityEngine.Debug.LogWarning("equip count2:" + GetNumberOfEquip(e.Equip));
        bool isExist = m_equipMgr.IsExist(e.UID);
        if (isExist)
        {
            UserEquipment sameEquip = m_equipMgr.Get(e.UID);
            sameEquip.Count += e.Count;
            UnityEngine.Debug.LogWarning("equip count3:" + GetNumberOfEquip(e.Equip));
        }
        else
        {
            m_equipMgr.Add(e);
        }
    }

    /// <summary>
    /// callback receives the server's remaining capacity only on success; on failure nothing is
    /// called.
    /// </summary>
    public void RequestAuctionCapacity(Action<int> callback = null)
    {
        var msg = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSAUCTIONROLEINFOREQ);
        
        NetworkSys.Instance.SendCSMsgWithCallback(msg, (CSMsgResult result, CSMsg rspMsg) =>
        {
            if (result == CSMsgResult.MSG_RESULT_SUCCESS)
            {
                int leftCost = rspMsg.stBody.stAuctionRoleInfoRsp.iLeftCapacity;
                if (callback != null) {
                    callback(leftCost);
                }
            }
        }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Clears the manager and the config map together so that they stay in step.
    /// </summary>
    public void Clear()
    {
        m_equipMgr.Clear();
        m_equip2UserEquipMap.Clear();
    }
}
