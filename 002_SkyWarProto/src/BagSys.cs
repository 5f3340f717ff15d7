/*
 * Keeps the client's bag of items and currencies. BagItem wraps one stack whose counts live in the
 * attribute store, BagChangeMgr holds the stacks, and BagSys indexes them. Server GoodInfo lists
 * enter through InitBagSys or InitCurrency and reach AddGood, which builds a BagItem and hands it
 * to StoreItem. BagSys subscribes to the manager's add, remove and update events, and in them it
 * keeps a config-ID-to-UID map and a per-type list of config IDs and publishes a
 * CurrencyChangeEvt. Initialize must run before anything touches the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using SkyWarProto;
using zenrelin;
public class BagItem : BaseDrivenDataModel
{
    public int UID { get; set; }

    public ResItem Config { get; private set; }
    /// <summary>
    /// Not clamped: with Count 10 and RefCount 3 it gives 7, and it goes negative if RefCount
    /// exceeds Count.
    /// </summary>
    public int AvailableCount
    {
        get
        {
            return Count - RefCount;
        }
    }

    /// <summary>
    /// 数量
    /// </summary>
    /// <value></value>
    public int Count
    {
        // Count and RefCount are kept in the attribute store, not in fields, so attribute-based
        // initialization and any attribute reader see the same values.
        get
        {
            return m_attributes.GetIntAttribute(GamePropertyNames.CurrentCount);
        }

        set
        {
            m_attributes.SetIntAttribute(GamePropertyNames.CurrentCount, value);
        }
    }

    /// <summary>
    /// 被引用数量，被占用
    /// </summary>
    /// <value></value>
    public int RefCount
    {
        get
        {
            return m_attributes.GetIntAttribute(GamePropertyNames.UsedCount);
        }
        set
        {
            m_attributes.SetIntAttribute(GamePropertyNames.UsedCount, value);
        }
    }

    public override void ResetState()
    {
        base.ResetState();
    }

    /// <summary>
    /// 通过服务器普通（非组建）数据初始化
    /// </summary>
    /// <param name="goodInfo"></param>
    /// <returns></returns>
    public bool InitWithData(GoodInfo goodInfo)
    {
        // UID and the base Id are both set to the server UID, and InitFromAttributes relies on
        // this when it copies Id back into UID.
        UID = goodInfo.iUidGood;
        Id = UID;
        Count = goodInfo.iCount;
        int cfgId = goodInfo.iCfgID;
        // The config ID is written to the attributes so that InitFromAttributes can rebuild Config
        // later.
        m_attributes.SetIntAttribute(GamePropertyNames.CfgId, cfgId);
        ResItem itemCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(cfgId) as ResItem;
        if (itemCfg == null)
        {
            Debug.Log("cannot find  item cfgid:" + cfgId + " in Item.xls!!!");
            // Count and the attributes are already set at this point, but Config stays null, so
            // IsValid is false and AddGood does not store the item.
            return false;
        }
        Config = itemCfg;
        return true;
    }

    /// <summary>
    /// 从属性中初始化
    /// </summary>
    public override void InitFromAttributes()
    {
        UID = Id;
        int cfgId = m_attributes.GetIntAttribute(GamePropertyNames.CfgId);
        Count = m_attributes.GetIntAttribute(GamePropertyNames.CurrentCount);
        // A missing entry is only logged, and Config keeps whatever value it had before.
        ResItem itemCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(cfgId) as ResItem;
        if (itemCfg == null)
        {
            Debug.Log("[ERROR]cannot find  item cfgid:" + cfgId + " in Item.xls!!!");
        }
        else
        {
            Config = itemCfg;
        }
    }

    public override bool IsValid()
    {
        return Config != null;
    }
}
[RegisterSystem(typeof(BagSys))]
public class BagSys : TCoreSystem<BagSys>, IInitializeable
{
    /// <summary>
    /// Config IDs of the resource items; 10001-10004 are the top bar's crystals, iron, oil, alufer.
    /// </summary>
    public enum ITEM_ID
    {
        SilicaOre = 10001,
        Mineral = 10002,
        Oil = 10003,
        Aerogel = 10004,
        Carbon = 10005,
        Superalloy = 10006,
        AmorphousMetal = 10007,
        PlasmaSphere = 10008,
        PowerCore = 10009,
        IonicLiquid = 10010,
        Superconductor = 10011,
    }

    /// <summary>
    /// 数据管理
    /// </summary>
    private BagChangeMgr m_bag_data_mgr;

    /// <summary>
    /// 配置表ID与uid的索引
    /// </summary>
    private Dictionary<int, int> m_cfgid_uid_dic = new Dictionary<int, int>();
    /// <summary>
    /// 对应类型下的物品ID
    /// </summary>
    private Dictionary<int, List<int>> m_type_ids = new Dictionary<int, List<int>>();
    public void Initialize()
    {
        // Fetches the manager registered under DrivenDataManagers.Good. CreateItem, StoreItem and
        // the lookups all dereference this manager.
        m_bag_data_mgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<BagChangeMgr>((int)DrivenDataManagers.Good);
        m_bag_data_mgr.onAddData += OnAddUserGood;
        m_bag_data_mgr.onRemoveData += OnRemoveUserGood;
        m_bag_data_mgr.onUpdateData += OnBagItemChange;
    }

    public void UnInitialize()
    {
        // Only the reference is cleared. The handlers added in Initialize stay attached to the
        // manager.
        m_bag_data_mgr = null;
    }

    private void OnAddUserGood(BagItem bag_item)
    {
        AddItem(bag_item);
    }

    private void OnRemoveUserGood(BagItem bag_item)
    {
        RemoveItem(bag_item);
    }

    public int GetCoin()
    {
        // UserGoldRes is used as the config ID, so the result is 0 until that config ID has been
        // indexed.
        return GetItemNumByID((int)GamePropertyNames.UserGoldRes);
    }

    private void AddItem(BagItem bag_item)
    {
        // Only the first UID seen for a config ID is indexed. A second stack with the same config
        // ID is never mapped, and AddTypeIDs logs it as a duplicate. Config must be non-null here,
        // because Config.ID is read before the null check in AddTypeIDs.
        if (m_cfgid_uid_dic.ContainsKey(bag_item.Config.ID) == false)
        {
            m_cfgid_uid_dic.Add(bag_item.Config.ID, bag_item.UID);
        }
        AddTypeIDs(bag_item);

        PublishBagChange(bag_item.Config.ID, bag_item.Count, 0);
    }
    private void RemoveItem(BagItem bag_item)
    {
        // The config entry is removed whichever UID is being removed. Listeners then get current 0
        // and previous Count.
        if (m_cfgid_uid_dic.ContainsKey(bag_item.Config.ID))
        {
            RemoveTypeIDs(bag_item);
            m_cfgid_uid_dic.Remove(bag_item.Config.ID);
            
        }
        PublishBagChange(bag_item.Config.ID, 0, bag_item.Count);
    }
    private void OnBagItemChange(BagItem bag_item)
    {
        // Current and previous are both the new Count, so listeners get the new total but no
        // delta.
        PublishBagChange(bag_item.Config.ID, bag_item.Count, bag_item.Count);
    }

    /// <summary>
    /// 添加类型数据
    /// </summary>
    /// <param name="bag_item"></param>
    private void AddTypeIDs(BagItem bag_item)
    {
        // Type lists hold config IDs, not UIDs. A repeated config ID is logged and skipped, so
        // each list has no duplicates.
        if (bag_item.Config != null)
        {
            if (m_type_ids.ContainsKey(bag_item.Config.type))
            {
                if (m_type_ids[bag_item.Config.type].Contains(bag_item.Config.ID))
                {
                    Debug.LogError("AddTypeIDs get same Item id");
                }
                else
                {
                    m_type_ids[bag_item.Config.type].Add(bag_item.Config.ID);
                }
            }
            else
            {
                m_type_ids.Add(bag_item.Config.type, new List<int>() { bag_item.Config.ID });
            }
        }
    }

    private void RemoveTypeIDs(BagItem bag_item)
    {
        int ItemType = bag_item.Config.type;
        if (m_type_ids.ContainsKey(ItemType))
        {

            List<int> tempList = m_type_ids[ItemType];
            if (tempList.Contains(bag_item.Config.ID))
            {
                tempList.Remove(bag_item.Config.ID);
                // An emptied list is dropped, so GetTypeIDs returns null rather than an empty list
                // once the last item of a type is removed.
                if (tempList.Count <= 0)
                {
                    m_type_ids.Remove(ItemType);
                }
            }
        }
    }

    /// <summary>
    /// 创建物品数据
    /// </summary>
    /// <returns></returns>
    private BagItem CreateItem()
    {
        // The new item's identity is filled in later by InitWithData.
        return m_bag_data_mgr.Create(0);
    }

    /// <summary>
    /// 存储物品数据
    /// </summary>
    /// <param name="bag_item"></param>
    /// <returns></returns>
    private bool StoreItem(BagItem bag_item)
    {
        // Merges by UID. If the UID is already stored, the incoming count is added to the stored
        // item (5 + 3 gives 8) and the new object is discarded. Otherwise the new object is added.
        // Returns whether the UID already existed.
        bool exist = m_bag_data_mgr.IsExist(bag_item.UID);
        if (exist)
        {
            BagItem bag_item_local = m_bag_data_mgr.Get(bag_item.UID);
            bag_item_local.Count += bag_item.Count;
        }
        else
        {
            m_bag_data_mgr.Add(bag_item);
        }
        return exist;
    }
    /// <summary>
    /// 初始化背包
    /// </summary>
    /// <param name="all_items"></param>
    public void InitBagSys(List<GoodInfo> all_items)
    {
        if (all_items == null)
        {
            Debug.LogError("InitBagSys get null data!!!");
            return;
        }
        for (int i = 0; i < all_items.Count; i++)
        {
            AddGood(all_items[i]);
        }
    }
    /// <summary>
    /// 初始化货币
    /// </summary>
    /// <param name="all_currency"></param>
    public void InitCurrency(List<int> all_currency)
    {
        if (all_currency == null)
        {
            Debug.LogError("InitBagSys get null data!!!");
            return;
        }
        // Position i maps to config ID 10000 + i, and the UID equals the config ID. For example,
        // entries [a, b] become 10000 and 10001 (10001 is SilicaOre in ITEM_ID). Positions without
        // a ResItem are skipped, and temp_index always equals i.
        for (int i = 0, temp_index = 0; i < all_currency.Count; ++i, ++temp_index)
        {
            GoodInfo temp_info = new GoodInfo();
            temp_info.iCfgID = temp_index + 10000;
            temp_info.iUidGood = temp_info.iCfgID;
            temp_info.iCount = all_currency[i];
            if(temp_info.GetResItem() != null)
            {
                AddGood(temp_info);
            }
        }
    }
    public void AddGood(GoodInfo good)
    {
        // Goods of any type other than Item are ignored without logging, and items whose config
        // lookup fails are dropped.
        GoodInfo_Ext.GoodType type = good.GetGoodType();
        if (type == GoodInfo_Ext.GoodType.Item)
        {
            BagItem temp_bag_item = CreateItem();
            if (temp_bag_item.InitWithData(good))
            {
                StoreItem(temp_bag_item);
            }
        }
    }

    /// <summary>
    /// 通过配置ID获得数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetItemNumByID(int id)
    {
        // Reads the count of the indexed stack only, or returns 0 if the config ID was never
        // indexed.
        if (m_cfgid_uid_dic.ContainsKey(id))
        {
            return m_bag_data_mgr.Get(m_cfgid_uid_dic[id]).Count;
        }
        return 0;
       
    }
    /// <summary>
    /// 通过id获物品名字
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetItemName(int id)
    {
        // Reads the table directly, so it works for items not held in the bag. It returns an empty
        // string for unknown IDs.
        ResItem ResItemCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(id) as ResItem;
        if (ResItemCfg == null)
        {
            return string.Empty;
        }
        return ResItemCfg.name;
    }

    public List<int> GetTypeIDs(int type)
    {
        // Returns the stored list itself, so a caller that changes it changes the index. Returns
        // null for a type with no items.
        if (m_type_ids.ContainsKey(type))
        {
            return m_type_ids[type];
        }
        return null;
    }

    private void PublishBagChange(int item_id, int curr_sum, int prev_sum)
    {
        CurrencyChangeEvt evt = GameEvents.Get<CurrencyChangeEvt>();
        // Each publish carries a fresh list with exactly one entry.
        evt.bag_change_list = new List<BagChangeItem>();
        evt.bag_change_list.Add(new BagChangeItem(item_id, curr_sum, prev_sum));
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    /// <summary>
    /// Empties the manager and both indexes together, keeping them consistent.
    /// </summary>
    public void Clear()
    {
        // 数据管理
        m_bag_data_mgr.Clear();
        m_cfgid_uid_dic.Clear();
        m_type_ids.Clear();
    }
}

/// <summary>
/// Registered under the same DrivenDataManagers.Good ID that BagSys.Initialize fetches.
/// </summary>
[RegisterDrivenDataMgrAttribute((int)DrivenDataManagers.Good)]
public class BagChangeMgr : DrivenDataMgr<BagItem>
{
}

/// <summary>
/// One entry of a bag change event. An add has previous 0, a removal has current 0, and an update
/// has both equal.
/// </summary>
public class BagChangeItem
{
    public int m_id;
    public int m_cur_count;
    public int m_prev_count;
    public BagChangeItem(int id,int cur,int prev)
    {
        m_id = id;
        m_cur_count = cur;
        m_prev_count = prev;
    }
}
