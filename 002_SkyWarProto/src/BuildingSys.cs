/*
 * Keeps the state of the player's base buildings: info records rebuilt from server data, live
 * Building actors reported by creation events, the set of upgrades in progress, decoration buffs,
 * and red-dot flags for the build shop. An upgrade starts in Upgrade, which checks the home-base
 * level limit, the queue and resources before sending a request; its response runs OnLevelUp,
 * which moves the building's state machine. Completion arrives either through the client-timer
 * event, which asks the server and is answered in OnNormalFinishLevelUp, or through an
 * immediate-finish request, and both paths end in _DoFinishLevelup. That method publishes the
 * completion event this class handles itself to free the queue slot and refresh tips and marks.
 * Initialize must run before the other members, since it fetches the info manager and creates the
 * queue dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using SkyWarProto;
using zenrelin;
using SGame;

// 这是一个建筑管理系统
// 它包含了基地的建筑信息
// 功能:比如建造建筑的逻辑判断,获取地图建筑信息等

[RegisterSystem(typeof(BuildingSys))]
public class BuildingSys : TCoreSystem<BuildingSys>, IInitializeable
{
	/// <summary>
	/// Raised with the number of queued upgrades and the queue limit each time an entry is added to
	/// or removed from the queue on the start and completion events.
	/// </summary>
	public delegate void OnUpgradeListChangeHandler(int currCount, int max);
	public event OnUpgradeListChangeHandler onUpgradeListChanged;

    // 同时升级的建筑数量上限
    private int m_maxUpgradeQueue = 1;

	private List<MapBuilding> m_mapBuildingList;
	/// <summary>
	/// Info records for every building known from server data; cleared and refilled by InitSys and
	/// extended by AddBuildingInfo.
	/// </summary>
	private BuildingInfoMgr m_infoMgr;

    // 建筑标记是否可以升级显示
    private Dictionary<int, bool> m_buildingTipInfo = new Dictionary<int, bool>(); 
    /// <summary>
    /// Summed buff fractions keyed by the config's propertyType, built by AddDecorationBuff and
    /// read by GetDecorationBuff.
    /// </summary>
    private Dictionary<int, float> m_decorationBuff = new Dictionary<int, float>();

    // 正在升级的建筑队列
    private Dictionary<int, BuildingUpgradeInfo> m_upgradingDict;

	/// <summary>
	/// Live Building actors, created lazily on the first creation event and reset to null by Clean;
	/// several methods return early while it is null.
	/// </summary>
	private List<Building> m_existingBuildings;
	// 指挥中心　
	private Building m_orderBuilding;

	// 装备类型id映射建筑id
	Dictionary<int, int> m_EquipType2BuildingIDMap;
	// 指挥中心　
	private Building m_CommandCenter;
	// 基地
	private Building m_HomeBase;
    //招募处
    private Building m_recruit;
	// 军械局
	private Building m_EquipmentStore;

    /// <summary>
    /// The field behind this is private and only ever read here, so with its value of 1 Upgrade and
    /// CheckBuildingUpgrade admit one upgrade at a time.
    /// </summary>
    public int MaxUpgradeQueue
    {
        get { return m_maxUpgradeQueue; }
    }

    public int CurrentUpgradeCount
    {
        get { return 0; }
    }

	public void AddBuildingInfo(BuildingInfo info)
	{
		// Negative ids are logged and rejected before anything is stored, so no buff or capacity
		// is added for them.
		if (info.Id < 0)
		{
			Debug.LogError("invalid id");
			return;
		}
		m_infoMgr.Add(info);
        // Same per-building side effects as the loop in InitSys, so a building added later
        // contributes buff and capacity just as a loaded one does.
        if (info.Config.type == 4) //新建筑
        {
            AddDecorationBuff(info.Config);
        }
        if (info.Config.ID == 16)  // 仓库
        {
            TCoreSystem<ResOutputSys>.Instance.AddResourceCapacity(info.Level);

        }
        //建造是增加经验广播
        Sprite sp = UIUtility.GetItemIcon(10042);
        // Plays the rank collect effect from the screen centre with a count of 3 using the item
        // icon fetched just above.
        TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(ResourceCollectSys.ResType.Rank, new Vector2(Screen.width / 2f, Screen.height / 2f), 3, sp);
    }

	public void Initialize()
	{                                
		// The info manager must be fetched here before InitSys, AddBuildingInfo or any lookup,
		// since they all call it without a null check.
		m_infoMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<BuildingInfoMgr>(DrivenDataType.Building);

        // The completion response is registered as a standing handler rather than a per-request
        // callback because the request is sent from OnClientUpgradeCompletedEvent, with no window
        // to attach a callback to.
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)CSMsgID.CS_MSGID_BUILDINGUPLEVELCOMPLETE_RSP, OnNormalFinishLevelUp, NetConnectionType.GameServer);
		TCoreSystem<EventSys>.Instance.AddListener<ClientUpgradeCompletedEvent>(OnClientUpgradeCompletedEvent);
		TCoreSystem<EventSys>.Instance.AddListener<BuildingCreateSuccessEvent>(OnCreateBuildingSuccessEvent);

        TCoreSystem<EventSys>.Instance.AddListener<BuildingStartUpgradeEvent>(OnBuildingStartUpgradeEvent);
        TCoreSystem<EventSys>.Instance.AddListener<BuildingUpgradeCompletedEvent>(OnBuildingUpgradeCompletedEvent);

        TCoreSystem<EventSys>.Instance.AddListener<CurrencyChangeEvt>(OnCurrencyChangeEvt);

        // Created here, so GetUpgradingBuildingCount and the upgrade handlers depend on Initialize
        // having run.
        m_upgradingDict = new Dictionary<int, BuildingUpgradeInfo>(10);
		InitEquipType2BuildingIDMap();
	}

    /// <summary>
    /// 当前正在进行升级的建筑数量
    /// </summary>
    /// <returns></returns>
    public int GetUpgradingBuildingCount() {
        // Counts the entries added by the start event and removed by the completion or cancel
        // paths.
        return m_upgradingDict.Count;
    }

    private void OnBuildingStartUpgradeEvent(BuildingStartUpgradeEvent evt)
    {
        Building building = evt.TheBuilding;
        BuildingUpgradeInfo info = new BuildingUpgradeInfo();
        info.BuildingID = building.m_SerialID;
        // A repeated start event for the same serial ID leaves the queue and listeners untouched.
        if (!m_upgradingDict.ContainsKey(info.BuildingID)) {
            m_upgradingDict.Add(info.BuildingID, info);
            NotifyUpgradeListChanged();
        }
        // Runs even for a duplicate, and covers every building because a full queue makes
        // CheckBuildingUpgrade fail for all of them.
        SetExistingBuildingUpgradeMark();
    }

    private void NotifyUpgradeListChanged()
    {
        // Skipped when no listener is attached.
        if (onUpgradeListChanged != null)
        {
			onUpgradeListChanged(m_upgradingDict.Count, MaxUpgradeQueue);
        }
    }

    private void OnBuildingUpgradeCompletedEvent(BuildingUpgradeCompletedEvent evt)
	{
		int building_id = evt.Building.m_SerialID;
		// 从队列中减去去完成的建筑ip
        if (m_upgradingDict.ContainsKey(building_id)) {
            m_upgradingDict.Remove(building_id);
			NotifyUpgradeListChanged();
        }
        else {
            Debug.LogError("bid not in upgrading dict");
        }
        // Only has an effect for config ID 1; see UpdateBuildingTipInfo.
        UpdateBuildingTipInfo(evt.Building.Config.ID);
        // Called after the queue entry is removed, so the freed slot lets other buildings show
        // their upgrade mark again.
        SetExistingBuildingUpgradeMark();
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BUILD_SUCCESS, 1);

		// 通知引导系统 建造成功
		if (evt.Building.Config.ID == (int)BuildingID.HomeBase) //建筑ID为1 对应需求中的基地
		{
			// 通知引导进入下个 流程
			TCoreSystem<DemandSystem>.Instance.TriggerGenerateNextDemandCompleted();
		}

        //升级的特效
        GameUtils.InstantiateGameObject("UI/FX/pfb/fx_jianzhuwu_shengji.prefab", evt.Building.gameObject.transform);

        //升级时增加经验广播
        Sprite sp = UIUtility.GetItemIcon(10042);
        TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(ResourceCollectSys.ResType.Rank, new Vector2(Screen.width / 2f, Screen.height / 2f), 3, sp);
    }

	private void OnCurrencyChangeEvt(CurrencyChangeEvt evt)
	{
		// Nothing to mark before the first building has been created or after Clean.
		if (m_existingBuildings == null)
		{
			return;
		}
		if (evt.bag_change_list.Count <= 0)
		{
			return;
		}

		// 偷个懒, 如果判定到消费是金币, 就检查一遍建筑升级红点.
		bool flag = false;
		// One gold entry is enough to trigger a full rescan; changes to other currencies are
		// ignored.
		for (int i = 0; i < evt.bag_change_list.Count; i++)
		{
			if (evt.bag_change_list[i].m_id == (int)CurrencyType.Gold)
			{
				flag = true;
				break;
			}
		}
		if (!flag) {
			return;
		}
		
		SetExistingBuildingUpgradeMark();
	}

	private void SetExistingBuildingUpgradeMark()
	{
		if (m_existingBuildings == null)
		{
			return;
		}
		// Sets the mark on or off for every building, so a mark that is no longer valid is also
		// cleared.
		for (int i = 0; i < m_existingBuildings.Count; i++)
		{
				// 但是为了防止已经有的建筑有红叉叉升级红点的话, 漏掉.
				// 这里先都查一遍吧.
				if (CheckBuildingUpgrade(m_existingBuildings[i])) {
					m_existingBuildings[i].BuildingViewComponent.SetUpgradeMark(true);
				} else {
					m_existingBuildings[i].BuildingViewComponent.SetUpgradeMark(false);
				}
		}
	}

	// 检查建筑是否可以升级
	// 需要检查 资源是否达到条件，是否超过指挥中心限制，是否达到升级队列上限
    public bool CheckBuildingUpgrade(Building building)
    {
        // Same three conditions as Upgrade but in a cheaper order and without any tip, because it
        // is run for every building to drive the marks.
        if (this.GetUpgradingBuildingCount() >= MaxUpgradeQueue) {
            //升级超过最大个数
            return false;
        }
		if (!CheckUpgradeByResourceWithNoTip(building.Config.ID, building.Info.Level))
		{
			// 资源是否达到条件
			return false;
		}
        // The required home-base level returned here is discarded; only the pass or fail result
        // counts.
        int homebase_need_lv0 = -1;
        if (!CheckUpgrade(building.Config.ID, building.Info.Level, out homebase_need_lv0))
        {
            // 指挥中心
            return false;
        }
        return true;
    }

    public Dictionary<int, bool> m_BuildingTipInfo
    {
        get
        {
            return m_buildingTipInfo;
        }

    }

	// 玩家要升级时去更新
	private void UpdateBuildingTipInfo(int buildingId)
	{
		// Only reacts when the completed building's config ID is 1; any other completion returns
		// without publishing.
		if (buildingId != 1)
		{
			return;
		}
		// 检测红点,这个方法是有问题的，由于有些建筑是不限制数量，所以用需求判断的时候会出问题
		// 以下情况的红点不会主动去除
        List<ResBuildingShop> buildingType = TCoreSystem<GameDataMgr>.Instance.cfg_buildingList;
        if (buildingType == null) {
            return;
        }
        Building homebase = GetHomeBase();
        HomeBaseBuilding hbComponent = homebase.GetActorComponent<HomeBaseBuilding>();
        int homebaseLevel = homebase.Info.Level;
        // For each shop entry except the excluded IDs, an entry is added as false once the role
        // level reaches its lockLevel, and locked entries are skipped; the flag turns true when
        // the home base's count limit for it grew with this level, e.g. a limit of 2 at level 4
        // and 3 at level 5 sets it. Flags are only ever set to true here, never back to false.
        for (int i = 0; i < buildingType.Count; i++)
        {
            int buildingId0 = buildingType[i].ID;
            //跳过这些建筑
            switch (buildingId0) {
                case (int)BuildingID.HomeBase:
                    continue;
                case 14:
                    continue;
                case 15:
                    continue;
            }
            
            if (!m_buildingTipInfo.ContainsKey(buildingId0)) {
                if (buildingType[i].lockLevel <= TCoreSystem<RoleSys>.Instance.RoleLevel) {
                    m_buildingTipInfo.Add(buildingId0, false);
                }
                else {
                    continue;
                }
            }
            // Reads the limit at the previous home-base level to compare against the current one.
            int preNumber = hbComponent.GetBuildingLimit(buildingId0, homebaseLevel - 1).num;
            int currentNumber = hbComponent.GetBuildingLimit(buildingId0, homebaseLevel).num;
            if (currentNumber > preNumber)
            {
                m_buildingTipInfo[buildingId0] = true;
            }
		}
        // The shop UI is told to refresh even when no flag changed.
        RefreshShopTipEvent evt = GameEvents.Get<RefreshShopTipEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
	}

    /// <summary>
    /// Adds flags only for IDs not seen before: false if already unlocked at preLevel, true if
    /// unlocked between preLevel and roleLevel. With preLevel 3 and roleLevel 5, lockLevel 2 gives
    /// false, 4 gives true, and 6 adds nothing. Existing entries keep their value.
    /// </summary>
    public void UpdateBuildingTipInfoByRoleLevel(int preLevel, int roleLevel)
    {
        List<ResBuildingShop> buildingList = TCoreSystem<GameDataMgr>.Instance.cfg_buildingList;
        for (int i = 0; i < buildingList.Count; i++)
        {
            // The home base and config ID 20 never get a flag from this path.
            if (buildingList[i].ID == (int)BuildingID.HomeBase || 
                buildingList[i].ID == 20)
            {
                continue;
            }

            if (!m_BuildingTipInfo.ContainsKey(buildingList[i].ID))
            {
                if (buildingList[i].lockLevel <= preLevel) {
                    m_buildingTipInfo.Add(buildingList[i].ID, false);
                }
                else if (buildingList[i].lockLevel <= roleLevel)
                {
                    m_buildingTipInfo.Add(buildingList[i].ID, true);
                }
            }
        }
        RefreshShopTipEvent evt = GameEvents.Get<RefreshShopTipEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
	}

	// 建筑页签提示
	public bool IsShowTip()
	{
		// True if any flag in the map is set, whichever building it belongs to.
		foreach(var kv in m_buildingTipInfo)
		{
				if (kv.Value)
				{
					return true;
				}
		}
		return false;
	}
	// 按钮显示红点提示
	public bool IsShowTip(List<ResBuildingShop> list)
	{
		// True if any shop entry in the list has a set flag; entries with no flag count as false.
		for (int i=0; i<list.Count;i++)
		{
			foreach(var kv in m_buildingTipInfo)
			{
				if (list[i].ID == kv.Key)
				{
					if (kv.Value)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	// 按钮显示红点提示
	public bool IsShowTip(int id)
	{
		// An ID with no entry in the map gives false.
		foreach(var kv in m_buildingTipInfo)
		{
			if (id == kv.Key)
			{
				if (kv.Value)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void HideTipByBuildingType(List<ResBuildingShop> list)
	{
        // Clears the flag of each listed ID that has an entry; IDs without one are skipped rather
        // than added.
        for (int i = 0; i < list.Count; i++)
        {
            foreach(var kv in m_buildingTipInfo)
            {
				if (list[i].ID == kv.Key)
				{
					// Writing through the indexer while enumerating can make the enumerator throw
					// on its next step in some runtimes; the break right after avoids that next
					// step.
					m_buildingTipInfo[list[i].ID] = false;
					break;
				}
            }
        }
	}

	public void UnInitialize()
	{
		// Each registration in Initialize has its matching removal here; a handler added in one
		// place but not the other would stay attached.
		TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)CSMsgID.CS_MSGID_BUILDINGUPLEVELCOMPLETE_RSP, OnNormalFinishLevelUp, NetConnectionType.GameServer);
		TCoreSystem<EventSys>.Instance.RemoveListener<ClientUpgradeCompletedEvent>(OnClientUpgradeCompletedEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<BuildingCreateSuccessEvent>(OnCreateBuildingSuccessEvent);

        TCoreSystem<EventSys>.Instance.RemoveListener<BuildingStartUpgradeEvent>(OnBuildingStartUpgradeEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<BuildingUpgradeCompletedEvent>(OnBuildingUpgradeCompletedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<CurrencyChangeEvt>(OnCurrencyChangeEvt);
	}

	private void OnClientUpgradeCompletedEvent(ClientUpgradeCompletedEvent evt)
	{
		Building building = evt.TheBuilding;

		// 发送消息到服务器
		CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((uint)CSMsgID.CS_MSGID_BUILDINGUPLEVELCOMPLETE_REQ);
		// The server identifies the building by its serial ID; the level change itself is applied
		// only when the response reaches OnNormalFinishLevelUp.
		msg.stBody.stBuildingUpLevelCompleteReq.iUidBuilding = building.m_SerialID;
		TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg);
	}
	
	private void OnNormalFinishLevelUp(CSMsgResult result, CSMsg msg)
	{
		if (result != CSMsgResult.Success)
		{		
			Debug.LogError("Error:" + result);
			return;
		}

		// Shares _DoFinishLevelup with the immediate-finish path, so both end in the same state
		// change and completion event.
		_DoFinishLevelup(msg.stBody.stBuildingUpLevelCompleteRsp.iUidBuilding, msg.stBody.stBuildingUpLevelCompleteRsp.iCurLevel);
	}


	/// <summary>
	/// Clears the info manager before rebuilding it from server data. On null data the manager
	/// stays empty. Decoration buffs from earlier calls are cleared before they are added again;
	/// warehouse capacity is added again, as LoginMgr.Logout clears it before each later login.
	/// </summary>
	public void InitSys(List<MapBuilding> net_data)
	{
		m_infoMgr.Clear();
		m_decorationBuff.Clear();

		if (net_data == null)
		{
			Debug.LogError("get null building net data");
			return;
		}

		// Each record is created with the server's building UID, filled from the map data and then
		// stored.
		for (int i = 0; i < net_data.Count; ++i)
		{
			MapBuilding datum = net_data[i];

			BuildingInfo info = m_infoMgr.Create(datum.iUidBuilding);
			info.InitWithData(datum);
			m_infoMgr.Add(info);
            if (info.Config.type == 4) //新建筑
            {
                AddDecorationBuff(info.Config);
            }
            if (info.Config.ID == 16)  // 仓库
            {
                TCoreSystem<ResOutputSys>.Instance.AddResourceCapacity(info.Level);

            }
		}
	}

	public List<BuildingInfo> GetBuildingInfoList()
	{
		return m_infoMgr.GetList(false);
	}

	public BuildingInfo CreateBuildingInfo()
	{
		// Creates a record with id 0; it is not stored until passed to AddBuildingInfo.
		return m_infoMgr.Create(0);
	}

	public BuildingInfo GetBuildingInfo(int id)
	{
		return m_infoMgr.Get(id);
	}

	public int GetUpgradeCfgID(int building_id, int level)
	{
		// Key into the upgrade table: building 3 at level 5 gives 3005. Levels of 1000 or more
		// would reach into the next building's keys.
		return building_id * 1000 + level;
	}

	// 根据建筑的表格顺序插入限制的下标　以得到下标对应的建筑id
	public int GetBuildingIDByLimitIndex(int index)
	{
		// Index 0 maps to building ID 2, index 1 to 3, and so on.
		return index + 2;
	}

	private void OnLevelUp(CSMsgResult result, CSMsg msg)
	{
		if (result != CSMsgResult.Success || msg == null || msg.stBody == null || msg.stBody.stBuildingUpLevelRsp == null)
		{
			Debug.LogError("received CS_MSGID_BUILDINGUPLEVEL_RSP but wrong!!!");
			return;
		}

		// The actor is looked up by the UID echoed in the response, then its start time is stored
		// before the state machine event so the countdown read below is based on it.
		Building building = TCoreSystem<ActorManager>.Instance.GetActorByID<Building>(msg.stBody.stBuildingUpLevelRsp.iUidBuilding);
		building.Info.UpgradeStartTime = msg.stBody.stBuildingUpLevelRsp.uiTimeUpLevelStart;

		BuildingFsmEvent evt = TActorComponentEvent<BuildingFsmEvent>.Default;
		evt.Event = BuildingEvent.StartUpgrade;
		building.SendActorComponentEvent(evt);

		BuildingUpgradeStartedEvent bee = GameEvents.Get<BuildingUpgradeStartedEvent>();
		bee.TheBuilding = building;
		BuildingFsmComponent comp = building.GetActorComponent<BuildingFsmComponent>();
		// Read after StartUpgrade has been sent, so the countdown comes from the state machine's
		// upgrading state.
		bee.UpgradeCountDown = comp.GetUpgradeCountDown();
		TCoreSystem<EventSys>.Instance.Publish(bee);
	}

	private void OnCancleLevelUp(CSMsgResult result, CSMsg msg)
	{
		if (result != CSMsgResult.Success || msg == null || msg.stBody == null || msg.stBody.stCancelUpLevelRsp == null)
		{
			Debug.LogError("received CS_MSGID_CANCELUPLEVEL_RSP but wrong!!!");
			return;
		}

		// Clearing the start time and sending UpgradeCanceled puts the building back into its idle
		// state.
		Building building = TCoreSystem<ActorManager>.Instance.GetActorByID<Building>(msg.stBody.stCancelUpLevelRsp.iUidBuilding);
		building.Info.UpgradeStartTime = 0;

		BuildingFsmEvent evt = TActorComponentEvent<BuildingFsmEvent>.Default;
		evt.Event = BuildingEvent.UpgradeCanceled;
		building.SendActorComponentEvent(evt);

        // The entry is removed under building.Info.Id; a missing key is only logged.
        if (m_upgradingDict.ContainsKey(building.Info.Id))
        {
            m_upgradingDict.Remove(building.Info.Id);
        }
        else
        {
            Debug.LogError("bad building info id");
        }

        // Marks are recomputed because the freed slot may make other buildings eligible again.
        SetExistingBuildingUpgradeMark();
	}

	private void OnImmediatelyFinishLevelUp(CSMsgResult result, CSMsg msg)
	{
		if (result != CSMsgResult.Success || msg == null || msg.stBody == null || msg.stBody.stImUpLevelRsp == null)
		{
			Debug.LogError("received CS_MSGID_IMUPLEVEL_RSP but wrong!!!");
			return;
		}

		_DoFinishLevelup(msg.stBody.stImUpLevelRsp.iUidBuilding, msg.stBody.stImUpLevelRsp.iCurLevel);
	}

	private void _DoFinishLevelup(int buildingId, int new_level)
	{
		// Level is set before the completion event is published, so listeners see the new level.
		Building building = TCoreSystem<ActorManager>.Instance.GetActorByID<Building>(buildingId);
		building.Info.UpgradeStartTime = 0;
		building.Info.Level = new_level;

		BuildingFsmEvent evt = TActorComponentEvent<BuildingFsmEvent>.Default;
		evt.Event = BuildingEvent.UpgradeImmediatelyFinish;
		building.SendActorComponentEvent(evt);

		BuildingUpgradeCompletedEvent bee = GameEvents.Get<BuildingUpgradeCompletedEvent>();
		bee.Building = building;
		TCoreSystem<EventSys>.Instance.Publish(bee);

        // Shows text 202908 formatted with the building's config name.
        TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202908, building.Config.name));
    }


    public void Upgrade(GameObject window_object, Building building, System.Action window_callback = null)
	{
        // 检查３个条件
        int homebase_need_lv;
        // Checks run in the order level limit, queue, resources, so the player sees the level tip
        // first; need_homebase_lv of -1 is reported as a building that cannot be upgraded at all.
        if (!CheckUpgrade(building.Config.ID, building.Info.Level, out homebase_need_lv))
        {
            if (homebase_need_lv == -1)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100050));   //指挥中心无法升级
                return;
            }
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100011, homebase_need_lv.ToString()));  //指挥中心的等级不足
            return;
        }               
        // 升级超过最大个数
		if (GetUpgradingBuildingCount() >= MaxUpgradeQueue)
		{
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100048));   //升级建筑个数已达上限
            return;
		}
		// 资源是否达到条件
		if (!CheckUpgradeByResource(building.Config.ID, building.Info.Level))
		{
			return;
		}

		CSMsg req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)CSMsgID.CS_MSGID_BUILDINGUPLEVEL_REQ);
		req.stBody.stBuildingUpLevelReq.iUidBuilding = building.m_SerialID;
		// The window callback runs after OnLevelUp even when the response was an error and
		// OnLevelUp returned early.
		TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, 
		                                                       delegate (CSMsgResult result, CSMsg recv_msg)
		                                             {
		             OnLevelUp(result, recv_msg);

		             if (window_callback != null)
		             {
		                 window_callback();
		             }

		         }, window_object);
	}

	/// <summary>
	/// No local checks are made; the response handler restores the building's state and removes the
	/// queue entry.
	/// </summary>
	public void CancleUpgrade(GameObject window_object, int building_uid, System.Action window_callback = null)
	{
		CSMsg req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)CSMsgID.CS_MSGID_CANCELUPLEVEL_REQ);
		req.stBody.stCancelUpLevelReq.iUidBuilding = building_uid;
		TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, 
		                                                       delegate (CSMsgResult result, CSMsg recv_msg)
		                                             {
			OnCancleLevelUp(result, recv_msg);

			if (window_callback != null)
			{
				window_callback();
			}
			
		}, window_object);
	}

	public void FinishUpgrade(GameObject window_object, int building_uid, System.Action window_callback = null)
	{
		// Uses the immediate-finish request; the cost shown by GetFinishUpgradeCost is not sent,
		// only the building UID.
		CSMsg req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)CSMsgID.CS_WORLD_MSGID_IM_UP_LEVEL_REQ);
		req.stBody.stImUpLevelReq.iUidBuilding = building_uid;
		TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, 
		                                                       delegate (CSMsgResult result, CSMsg recv_msg)
		                                             {
			OnImmediatelyFinishLevelUp(result, recv_msg);
			
			if (window_callback != null)
			{
				window_callback();
			}
			
		}, window_object);
	}

    /// <summary>
    /// Same request as FinishUpgrade with this system as the owner object; the callback gets true
    /// and null whatever the response was.
    /// </summary>
    public void FreeFinishUpgrade(int buildingUid, System.Action<bool, string> callback)
    {
        CSMsg req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)CSMsgID.CS_WORLD_MSGID_IM_UP_LEVEL_REQ);
        req.stBody.stImUpLevelReq.iUidBuilding = buildingUid;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req,
            delegate (CSMsgResult result, CSMsg recv_msg)
            {
                OnImmediatelyFinishLevelUp(result, recv_msg);

                if (callback != null)
                {
                    callback(true, null);
                }
            }, this);
    }

	public void Clean()
	{
		// Only the actor list is dropped; the special-building references, info records and queue
		// are kept.
		m_existingBuildings = null;
	}

	private void OnCreateBuildingSuccessEvent(BuildingCreateSuccessEvent evt)
	{
		// 确保已存在Buildings对象存在
		if (m_existingBuildings == null)
		{
			// The list starts on the first creation event, which is why several readers treat null
			// as no buildings.
			m_existingBuildings = new List<Building>();
		}

		// 将该对象添加进列表中
		Building building = evt.TheBuilding;
		m_existingBuildings.Add(building);

		// The mark is computed right away so a newly created building shows it without waiting for
		// a queue or gold change.
		if (CheckBuildingUpgrade(building)) {
			building.BuildingViewComponent.SetUpgradeMark(true);
		} else {
			building.BuildingViewComponent.SetUpgradeMark(false);
		}

		// 检测这个添加的是不是指挥中心
		if (building.Config.ID == (int)BuildingID.HomeBase)
		{
			this.SetHomeBase(building);

			Building homebase = GetHomeBase();
			HomeBaseBuilding hbComponent = homebase.GetActorComponent<HomeBaseBuilding>();

            // The opening animation plays once: the login flag is cleared after the home base
            // enters its work state.
            if (TCoreSystem<LoginMgr>.Instance.ShouldPlayOpenAni)
            {
                hbComponent.EnterWorkState();
                TCoreSystem<LoginMgr>.Instance.ShouldPlayOpenAni = false;
            }
        }
		else if (building.Config.ID == (int)BuildingID.CommandCenter)
		{
			this.SetCommandCenter(building);
		}
		else if (building.Config.ID == (int)BuildingID.Gongzuowu)
		{
			this.SetEquipmentStore(building);			
		}
		else if (building.Config.ID == (int)BuildingID.zhihuichu)
		{
			this.SetOrderBuilding(building);
		}
		else if (building.Config.ID == (int)BuildingID.zhaomuchu)
		{
			this.SetRecruitBuilding(building);
		}
	}

	public void SetOrderBuilding(Building building)
	{
		m_orderBuilding = building;
	}

	public Building GetOrderBuilding()
	{
		return m_orderBuilding;
	}

	public Building GetEquipmentFactory(int equipTypeId)
	{
		// An empty map, for instance when the table was missing at Initialize, is rebuilt on
		// demand.
		if (m_EquipType2BuildingIDMap.Count <= 0)
		{
			InitEquipType2BuildingIDMap();
		}
			
		if(!m_EquipType2BuildingIDMap.ContainsKey(equipTypeId))
		{
			Debug.LogError("equiptype id not exist in equiptype.xls:" + equipTypeId);
			return null;
		}

		int s_BuildingId = m_EquipType2BuildingIDMap[equipTypeId];
			
		// Returns the first live building whose config ID matches the mapped ID; this assumes at
		// least one creation event since startup or the last Clean.
		for (int i = 0; i < m_existingBuildings.Count; i++)
		{
			Building building = m_existingBuildings[i];
			if (building.Config.ID == s_BuildingId)
			{
				return building;
			}
		}		
		Debug.LogError("cannot find a existing building for equiptype:" + equipTypeId);
		return null;
	}

	public string GetEquipmentBuildingName(int equipTypeId)
	{
		if (m_EquipType2BuildingIDMap.Count <= 0)
		{
			InitEquipType2BuildingIDMap();
		}
		
		if(!m_EquipType2BuildingIDMap.ContainsKey(equipTypeId))
		{
			Debug.LogError("equiptype id not exist in equiptype.xls:" + equipTypeId);
			return null;
		}
		
		int s_BuildingId = m_EquipType2BuildingIDMap[equipTypeId];

		// Returns null for an unknown equipment type but an empty string when the mapped building
		// has no shop entry.
		ResBuildingShop cfg_item = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(s_BuildingId) as ResBuildingShop;
		if (cfg_item != null)
		{
			return cfg_item.name;
		}
		return string.Empty;
	}

	private void InitEquipType2BuildingIDMap()
	{
		if (m_EquipType2BuildingIDMap == null)
		{
			m_EquipType2BuildingIDMap = new Dictionary<int, int>();
		}

		List<ResEquiptype> relationList = TCoreSystem<TableLoader>.Instance.GetTableList<ResEquiptypeList>() as List<ResEquiptype>;

		if (relationList == null)
		{
			return;
		}

		// Each equipment type listed under a table row maps to that row's ID; on a duplicate type
		// the first mapping is kept and the rest are logged.
		foreach (ResEquiptype s_Rel in relationList)
		{
			List<ResEquipTypeItem> itemList = s_Rel.equiptype;
			foreach (ResEquipTypeItem typeId in itemList)
			{
				if (!m_EquipType2BuildingIDMap.ContainsKey(typeId.id))
				{
					m_EquipType2BuildingIDMap.Add(typeId.id, s_Rel.ID);
				}
				else
				{
					Debug.LogError("Duplicate typeid in Equiptype.xls");
				}
			}
		}
	}

	public Building GetCommandCenter()
	{
		return m_CommandCenter;
	}

	private void SetCommandCenter(Building commandCenter)
	{
		m_CommandCenter = commandCenter;
	}
		
	public Building GetHomeBase()
	{
		return m_HomeBase;
	}

	private void SetHomeBase(Building homeBase)
	{
		m_HomeBase = homeBase;
	}

    public Building GetRecruitBuilding()
    {
        return m_recruit;
    }

    public void SetRecruitBuilding(Building b)
    {
        m_recruit = b;
    }

	public Building GetEquipmentStore()
	{
		return m_EquipmentStore;
	}

	public void SetEquipmentStore(Building b)
	{
		m_EquipmentStore = b;
	}

	public int GetExistingNumberOfBuildingCfgId(int cfgId)
	{
		int num = 0;
		// Counts live actors by config ID, unlike GetCurrentProsperity, which walks the info
		// records.
		for (int i = 0; i < m_existingBuildings.Count; i++)
		{
			Building building = m_existingBuildings[i];
			if (building.Config.ID == cfgId)
			{
				num++;
			}
		}
		return num;
	}
	public List<Building> GetExistingBuildingsByCfgId(int cfgId)
	{
		List<Building> bs = new List<Building>();
		for (int i = 0; i < m_existingBuildings.Count; i++)
		{
			Building building = m_existingBuildings[i];
			if (building.Config.ID == cfgId)
			{
				bs.Add(building);
			}
		}
		return bs;
	}
	public int GetExistingNumberOfBuildingTypeId(int typeId)
	{
		int num = 0;
		for (int i = 0; i < m_existingBuildings.Count; i++)
		{
			Building building = m_existingBuildings[i];
			// Compares config type, not config ID, matching the type limit used in CheckCanBuild.
			if (building.Config.type == typeId)
			{
				num++;
			}
		}
		return num;
	}

	public bool CheckCanBuild(int cfg_id)
	{
		// The home base can never be built through this check.
		if (cfg_id == (int)BuildingID.HomeBase)
		{
			return false;
		}

		ResBuildingShop buildingShopInfo = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(cfg_id) as ResBuildingShop;
		if (buildingShopInfo == null)
		{
			return false;
		}

		Building homebase = GetHomeBase();
		HomeBaseBuilding hbComponent = homebase.GetActorComponent<HomeBaseBuilding>();
		int homebaseLevel = homebase.Info.Level;
		// Both limits are taken at the home base's current level.
		int buliding_number_limit = hbComponent.GetBuildingLimit(buildingShopInfo.ID, homebaseLevel).num;
		int buliding_type_limit = hbComponent.GetBuildingTypeLimit(buildingShopInfo.type, homebaseLevel);
    
        int exist_num = GetExistingNumberOfBuildingCfgId(buildingShopInfo.ID);
        int exist_type_num = GetExistingNumberOfBuildingTypeId(buildingShopInfo.type);
		// A build needs both room under the count limit for this ID and room under the limit for
		// its type; e.g. a limit of 2 with 2 existing goes to the else branch.
		if (buliding_number_limit > exist_num)
		{
			if (buliding_type_limit > exist_type_num)
			{
				// This config ID additionally needs an existing type-1 building.
				if (cfg_id == (int)BuildingID.zhihuichu) {
					return CheckCanBuildOrderBuilding();
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			// Asks which home-base level raises the count limit above the existing number; a value
			// of 0 or less means no tip.
			int raise_lv = hbComponent.GetHomeBaseLvForBuildingNumberLimit(buildingShopInfo.ID,exist_num);
			if (raise_lv >0)
            {
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202704, raise_lv.ToString()));
            }
			return false;
		}
	}

	private bool CheckCanBuildOrderBuilding() {
		for (int i = 0; i < m_existingBuildings.Count; i++)
		{
			Building building = m_existingBuildings[i];
			if (building.Config.type == 1) // 制造类建筑
			{
				return true;
			}
		}
		TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText("需要先建造制造类建筑"));
		return false;
	}

    //检测条件1,2 指挥中心的等级要求; 产出建筑的最大等级是否满足低要求
    public bool CheckUpgrade(int buildingCfgId, int buildingLevel, out int need_homebase_lv)
    {
        // Stays -1 for the home base and the command-center ID, which return before it is set;
        // Upgrade treats -1 as cannot upgrade.
        need_homebase_lv = -1;
		// 基地不受此限制
		if (buildingCfgId == (int)BuildingID.HomeBase)
		{
			return true;
		}
		// 校场不能Upgrade
		if (buildingCfgId == (int)BuildingID.CommandCenter)
		{
			return false;
		}
        Building homebase = GetHomeBase();
        HomeBaseBuilding hbComponent = homebase.GetActorComponent<HomeBaseBuilding>();
        int homebaseLevel = homebase.Info.Level;
        int highest_lv_can_build = hbComponent.GetBuildingLimit(buildingCfgId, homebaseLevel).lv;
        // The required level is filled in even when the check passes, so callers that ignore the
        // result still get it.
        need_homebase_lv = hbComponent.GetHomebaseLvForBuildingLvLimit(buildingCfgId, buildingLevel);
        // Strict comparison: a building already at the highest allowed level fails.
        if (highest_lv_can_build > buildingLevel)
        {
            return true;
        }
        return false;
    }

	public int GetProsperity(int buildingCfgId, int buildingLevel)
	{
		// A missing upgrade row counts as 0 prosperity.
		ResBuildingUpgrade upgradeItem = (ResBuildingUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(GetUpgradeCfgID(buildingCfgId, buildingLevel));
		if (upgradeItem == null)
		{
			return 0;
		}
		return upgradeItem.prosperity;
	}

	public int GetCurrentProsperity()
	{
		// Walks the stored info records, so buildings not yet created as actors still count.
		List<BuildingInfo> buildingList = GetBuildingInfoList();
		Debug.Log("buildingList.count:" + buildingList.Count);
		int prosperity = 0;
		for (int i = 0; i < buildingList.Count; i++)
		{
			var buildingInfo = buildingList[i];
			prosperity += GetProsperity(buildingInfo.Config.ID, buildingInfo.Level);
		}
		return prosperity;
	}

	// 条件3: 读取ID为 xxxx建筑的xx级 对应的消耗表中的记录, 获取升级所需资源列表. 用玩家当前拥有的资源判断. 跳转
    private bool CheckUpgradeByResource(int buildingCfgId, int buildingLevel)
	{
        // Only the first cost entry is compared with the bag; a missing upgrade row returns false
        // with no tip, while a missing item config or a shortage shows the shortage tip.
        ResBuildingUpgrade upgradeItem = (ResBuildingUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(GetUpgradeCfgID(buildingCfgId, buildingLevel));
		if (upgradeItem != null)
		{
			ResItem s_cfg_item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(upgradeItem.cost[0].id) as ResItem;
			if (s_cfg_item != null && TCoreSystem<BagSys>.Instance.GetItemNumByID(upgradeItem.cost[0].id) >= upgradeItem.cost[0].num)
			{
				return true;
			}
			else 
			{
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100040, TCoreSystem<BagSys>.Instance.GetItemName(upgradeItem.cost[0].id)));   //资源不足
            }
		}
		return false;
	}

    // 翻译条件3： 检查资源是否达到升级条件
    private bool CheckUpgradeByResourceWithNoTip(int buildingCfgId, int buildingLevel)
    {
        // Same test as CheckUpgradeByResource without the tip, safe to call for every building
        // when refreshing marks; it reaches the key helper through the singleton rather than this
        // instance.
        ResBuildingUpgrade upgradeItem = (ResBuildingUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(
            TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(buildingCfgId, buildingLevel)
            );
        if (upgradeItem != null)
        {
            ResItem s_cfg_item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(upgradeItem.cost[0].id) as ResItem;
            if (s_cfg_item != null && TCoreSystem<BagSys>.Instance.GetItemNumByID(upgradeItem.cost[0].id) >= upgradeItem.cost[0].num)
            {
                return true;
            }
        }
        return false;
    }

    public int GetFinishUpgradeCost(Building building)
    {
        int time_left = 0;
        // A null building or one with no time left returns the large constant instead of a
        // computed cost.
        if (building != null)
        {
            time_left = building.GetUpgradeLeftTime();
            if (time_left > 0)
            {
                return GameUtils.CalculateFinishCost(time_left);
            }
        }
        return 999999999;
    }

    public void AddDecorationBuff(ResBuildingShop shop) {
        // propertyParams is in thousandths: 150 gives 0.15, and several buildings with the same
        // propertyType add up.
        float precent = shop.propertyParams * 0.001f;
        if (m_decorationBuff.ContainsKey(shop.propertyType))
        {
            m_decorationBuff[shop.propertyType] += precent;
        }
        else
        {
            m_decorationBuff.Add(shop.propertyType, precent);
        }
    }

    public float GetDecorationBuff(int type)
    {
        // Types no building has contributed to give 0.
        if (m_decorationBuff.ContainsKey(type))
        {
            return m_decorationBuff[type];
        }
        else
        {
            return 0;
        }
    }
}
