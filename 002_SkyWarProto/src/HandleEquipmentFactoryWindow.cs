/*
 * Drives the equipment factory window, which has a tab strip of equipment types, a scrolling list
 * of equipment that can be made, and a production queue of slots. Opening resolves the building
 * and picks the starting tab, from OpenParams when given. It then lays out the tabs, reloads the
 * list and rebuilds the queue, and subscribes to factory and building events that OnCloseWindow
 * unsubscribes. The list reaches EnhancedScroller through the delegate methods, which read
 * equipList as filled by FilterDataWithType. Queue slots are pooled view components whose pick,
 * complete and cancel callbacks lead back into the building's EquipmentFactoryComponent; every
 * queue refresh unhooks and recycles all slots before drawing them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EnhancedUI.EnhancedScroller;

using zenrelin;

public class HandleEquipmentFactoryWindow : BuildingWindowBase,IEnhancedScrollerDelegate {
	/// <summary>
	/// Optional second open parameter. LocateEquipType picks the initial tab by type ID, and
	/// JumpToEquipId scrolls the list to that equipment once; the whole object is also handed to
	/// each list cell's Render.
	/// </summary>
	public class OpenParams{
		public int LocateEquipType = 0;
		public int JumpToEquipId = -1;
		public int HeroLevel = - 1;
	}

	/// <summary>
	/// Extra queue background width for each slot counted in SetProduceQueuePos.
	/// </summary>
	private const int OFFSET_WIDTH = 126;

	/// <summary>
	/// Queue background width before any per-slot offset is added.
	/// </summary>
	private const int QUEUE_BG_WIDTH = 442;

	public EnhancedScroller itemsScroller;
	private EquipmentType _currentType;
	private EquipmentFactoryComponent _currentFactoryComp;

	public Transform tabsParentTr;
	private EquipmentFactoryTabViewComponent typeTabPrefab;

	public Transform queueParentTr;
	private EquipmentQueueItemViewComponent queueItemPrefab;

	private GameObject clickAddButtonFx;

	private OpenParams m_openParams;

	/// <summary>
	/// Pools for list cells, tabs and queue slots; each is pre-warmed with four instances in
	/// OnCreateWindow and hands items out through Reuse.
	/// </summary>
	private ReusePool<EquipmentItemViewComponent> m_itemReusePool;
	private ReusePool<EquipmentFactoryTabViewComponent> m_tabReusePool;
	private ReusePool<EquipmentQueueItemViewComponent> m_queueItemReusePool;

	//提前读表
	private int slotCost;

	/// <summary>
	/// Backing data for the scroller; it is null until the first reload, and GetNumberOfCells then
	/// reports zero.
	/// </summary>
	private List<EquipmentInfo> equipList;

	public override void OnCreateWindow(){
		base.OnCreateWindow();

		Transform trans = transform;


		typeTabPrefab = GetComponentFromChild<EquipmentFactoryTabViewComponent>("prefabs/EquipFactoryTab");
		queueItemPrefab = GetComponentFromChild<EquipmentQueueItemViewComponent>("prefabs/EquipFactoryQueueItem");
		// Must be assigned before m_itemReusePool is built from it below; GetCellView also passes
		// it to the scroller as the cell prefab.
		m_equipItemPrefab = GetComponentFromChild<EquipmentItemViewComponent>("prefabs/EquipmentItem");

		//以下都是和scroller相关的

		itemsScroller = GetComponentFromChild<EnhancedScroller>("panelRight/right/Scroll View");
		itemsScroller.Delegate = this;
		// New list cells the scroller needs are taken from m_itemReusePool.
		itemsScroller.m_CreateCellDelegate = CreateItemCell;
		// The recycle callback clears the handlers GetCellView attaches, so a recycled cell no
		// longer calls back into this window.
		itemsScroller.AttachCellviewAction(OnRecycleEquipItemCell,OnActiveEquipItemCell);

		m_tabReusePool = new ReusePool<EquipmentFactoryTabViewComponent>(typeTabPrefab,tabsParentTr,trans.FindChild("panelRight/right") ); 
		m_tabReusePool.PreWarm(4);

		m_queueItemReusePool = new ReusePool<EquipmentQueueItemViewComponent>(queueItemPrefab,queueParentTr,trans.FindChild("panelRight/right/buttom/bg_condition") );
		m_queueItemReusePool.PreWarm(4);

		m_itemReusePool = new ReusePool<EquipmentItemViewComponent>(m_equipItemPrefab,transform.FindChild("prefabs"));
		m_itemReusePool.PreWarm(4);

		RegistBtnAction("panelRight/right/buttom/bg_condition/btn_add", OnClickAddSlotButton);

		clickAddButtonFx = Find("panelRight/right/buttom/bg_condition/btn_add/fx_dianji_2").gameObject;
	}

	private EquipmentItemViewComponent CreateItemCell(EnhancedScroller s){
		return m_itemReusePool.Reuse();
	}

	/// <summary>
	/// The held count of item 10020 is compared with slotCost, which SetProduceQueuePos computed
	/// for the current slot count. The queue limit is checked only inside the confirm callback,
	/// against the component state at that time.
	/// </summary>
	private void OnClickAddSlotButton(){

		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

		//检查道具是否足够，不够的话提示
		if(TCoreSystem<BagSys>.Instance.GetItemNumByID(10020) < slotCost){
			TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100010));
			return;
		}
		TCoreSystem<UISys>.Instance.ShowConfirm(
			TextData.GetText(201129, slotCost.ToString()),
			()=>{
				if(!_currentFactoryComp.CanAddBuildQueue()){
					TCoreSystem<UISys>.Instance.ShowTip("Reach the limit number"); return;
				}

				//这个点击事件只能出现在装备加工中心界面里
				if(clickAddButtonFx.activeSelf){
					// Turning the effect off first means the SetActive(true) below always
					// re-enables it, so it is re-enabled on every confirmed unlock.
					clickAddButtonFx.SetActive(false);
				}
				clickAddButtonFx.SetActive(true);

				// The current MaxBuildQueue is passed along. On success the local count is raised,
				// then the cost and background width are recomputed before the queue is redrawn
				// with the new slot.
				TCoreSystem<EquipmentFactorySys>.Instance.UnlockMakeSlot(m_currentBuilding.m_SerialID, _currentFactoryComp.MaxBuildQueue,
					()=>{
						TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.QUUE_SUCCESS,1f);
						_currentFactoryComp.AddMaxBuildQueue();
						SetProduceQueuePos();
						RefreshProduceQueue();
					});
			});
	}


	/// <summary>
	/// With a non-null second parameter, the first is taken as the Building and the second as
	/// OpenParams. Otherwise m_currentBuilding stays as before and m_openParams stays null, because
	/// OnCloseWindow clears it.
	/// </summary>
	public override void OnOpenWindow(params object[] theParams){
		if(theParams.Length > 1 && theParams[1] != null){
			m_currentBuilding = theParams[0] as Building;
			BaseOnOpenWindow(theParams);

			m_openParams = (OpenParams)theParams[1];
		}

		base.OnOpenWindow(theParams);
		SetActive(Find("panelLeft/left"),true);
		clickAddButtonFx.SetActive(false);

		Transform qRight = Find("panelRight/right");
		// The right panel's x is reset to 90 on every open, keeping y and z.
		qRight.localPosition = new Vector3(90, qRight.localPosition.y, qRight.localPosition.z);

		InitWindowdetail();

		//list,选中项，默认一开始选什么类型哦

		List<EquipmentType> types =  GetEquipTypes(m_currentBuilding.Config.ID);
		_currentType = types[0];
		int jumpToEquipId = -1;

		if(m_openParams != null){
			//选中打开它时指定的类型
			for(var i=0; i<types.Count; i++){
				// With the default LocateEquipType of 0 nothing matches, because GetEquipTypes
				// yields only ID -1 and positive IDs, so types[0] stays selected.
				if(types[i].ID == m_openParams.LocateEquipType){
					_currentType = types[i]; break;
				}
			}
			//快速跳转到开它时指定的设备
			jumpToEquipId = m_openParams.JumpToEquipId;
		}

		//排布tabs
		LayoutEquipTypeTabs(types, _currentType);

		// forceUpdate is required: _currentType already holds this same type, and without it
		// ReloadEquipItems would return early and leave the list unfilled.
		ReloadEquipItems(_currentType,true, jumpToEquipId);

		// SetProduceQueuePos and RefreshProduceQueue below both read _currentFactoryComp, so it
		// must be set first.
		EquipmentFactoryComponent efc = m_currentBuilding.GetActorComponent<EquipmentFactoryComponent>();
		_currentFactoryComp = efc;


		SetProduceQueuePos();
		RefreshProduceQueue();
		// Each listener added here is removed in OnCloseWindow. The queued, completed, canceled
		// and upgrade handlers ignore events for other buildings by comparing serial IDs.
		TCoreSystem<EventSys>.Instance.AddListener<EquipmentMakeQueuedEvent>(Event_OnEquipmentMakeQueued);
		TCoreSystem<EventSys>.Instance.AddListener<EquipmentMakeCompletedEvent>(Event_OnEquipmentMakeCompletedEvent);
		TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentPickedEvent>(Event_OnUserEquipmentPickedEvent);
		TCoreSystem<EventSys>.Instance.AddListener<EquipmentQueueRefreshEvent>(Event_OnEquipmentQueueRefreshEvent);
		TCoreSystem<EventSys>.Instance.AddListener<EquipmentMakeCanceledEvent>(Event_OnEquipmentMakeCanceledEvent);
		TCoreSystem<EventSys>.Instance.AddListener<BuildingUpgradeCompletedEvent>(Event_OnUpgradeCompletedEvent);
	}

	/// <summary>
	/// The building's level changed, so the details and the level-based list are rebuilt while the
	/// current tab is kept.
	/// </summary>
	private void Event_OnUpgradeCompletedEvent(BuildingUpgradeCompletedEvent evt){
		if(evt.Building.m_SerialID == m_currentBuilding.m_SerialID){
			InitWindowdetail();
			ReloadEquipItems(_currentType,true);
		}
	}
	/// <summary>
	/// Queuing, completion and cancellation all trigger the same forced reload of both the list and
	/// the queue.
	/// </summary>
	private void Event_OnEquipmentMakeQueued(EquipmentMakeQueuedEvent evt){
		if(evt.BuildingID == m_currentBuilding.m_SerialID){
			ReloadEquipItems(_currentType, true);
			RefreshProduceQueue();
		}
	}
	private void Event_OnEquipmentMakeCompletedEvent(EquipmentMakeCompletedEvent evt){
		if(evt.BuildingID == m_currentBuilding.m_SerialID){
			ReloadEquipItems(_currentType, true);
			RefreshProduceQueue();
		}
	}
	private void Event_OnEquipmentQueueRefreshEvent(EquipmentQueueRefreshEvent evt){

	}

	private void Event_OnEquipmentMakeCanceledEvent(EquipmentMakeCanceledEvent evt){

		if(evt.BuildingID == m_currentBuilding.m_SerialID){
			//回收了时立刻从队列里cancel掉预制stuff

			ReloadEquipItems(_currentType, true);
			RefreshProduceQueue();
		}
	}


	/// <summary>
	/// Unlike the other handlers, this one does not check the building, so any pick refreshes both
	/// sides. The collect effect is scheduled through TimerSys with a frame count of 1 and reads
	/// the slot at the picked index from the redrawn queue.
	/// </summary>
	private void Event_OnUserEquipmentPickedEvent(UserEquipmentPickedEvent evt){

		//左右联动刷新
		ReloadEquipItems(_currentType, true);
		RefreshProduceQueue();

		int index = evt.PickedEquipIndexInQueue;
		//执行动效吧
		TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(()=>{
			// If the picked index is out of range for the current slots, an error is logged and no
			// effect plays.
			if(index < queueParentTr.childCount){
				RectTransform pickedTr = (RectTransform)queueParentTr.GetChild(evt.PickedEquipIndexInQueue);
				Debug.Log("pickedTr:"+pickedTr.gameObject.name);
				Camera uiCamera = TCoreSystem<UISys>.Instance.UICamera;
				// The slot's world position is converted to screen space through the UI camera,
				// because the collect effect takes a screen position.
				Vector3 position = uiCamera.WorldToScreenPoint( pickedTr.position );

				TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect( ResourceCollectSys.ResType.Equip, position, 1, evt.UserEquip.Equip.GetIconSprite() );

			}else{
				Debug.LogError("invalid index, no collect animation played");
			}
		},1);
	}

	/// <summary>
	/// count is the number of slots unlocked beyond DEFAULT_UNLOCK_NUM and picks the next unlock
	/// cost. From MaxBuildQueue 5 up, the add button is hidden and one fewer offset is added.
	/// Example: with 2 extra slots and MaxBuildQueue below 5, the width is 442 + 126*2 = 694.
	/// </summary>
	private void SetProduceQueuePos(){
		//最大值，扩容时直接比较这个值，设置扩容消耗元素
		int count = _currentFactoryComp.MaxBuildQueue - TCoreSystem<EquipmentFactorySys>.Instance.DEFAULT_UNLOCK_NUM;
		slotCost = GetDiamondCost(count);

		Transform addBtn = Find("panelRight/right/buttom/bg_condition/btn_add");
		SetLabel(addBtn.Find("Text"), "x" + slotCost);

		if(_currentFactoryComp.MaxBuildQueue >= 5){
			count = count -1;
			SetActive(addBtn,false);
		}else{
			SetActive(addBtn,true);
		}

		int offset = OFFSET_WIDTH * count;
		Transform virtualParent = queueParentTr.parent;
		RectTransform vp = virtualParent.rectTransform();
		vp.sizeDelta = new Vector2(QUEUE_BG_WIDTH + offset, vp.sizeDelta.y);
	}

	/// <summary>
	/// Counts 0, 1 and 2 read three consecutive ConstantData entries; every other count, including
	/// negative ones, returns 0.
	/// </summary>
	private int GetDiamondCost(int count){
		switch(count){
		case 0: return ConstantData.GetValue(10012);
		case 1: return ConstantData.GetValue(10013);
		case 2: return ConstantData.GetValue(10014);
		default:return 0;
		}
	}

	//从工厂队列里拿到 buildInfos && 制造完成但还没取走的stuff
	private void RefreshProduceQueue(){

		IEnumerable<BuildInfo> buildInfos = _currentFactoryComp.GetBuildInfos();
		List<UserEquipment> producedEquips = _currentFactoryComp.GetProducedEquips();

		// MaxBuildQueue alone decides how many slots are drawn, whatever the sizes of the two
		// sources.
		LayoutProduceQueue(buildInfos, producedEquips, _currentFactoryComp.MaxBuildQueue);
	}


	/// <summary>
	/// Removes every listener OnOpenWindow added, and unhooks and recycles the queue slots;
	/// clearing m_openParams stops a later open without parameters from reusing it.
	/// </summary>
	public override void OnCloseWindow(){
		base.OnCloseWindow();
		_currentFactoryComp = null;
		m_openParams = null;
		TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentMakeQueuedEvent>(Event_OnEquipmentMakeQueued);
		TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentMakeCompletedEvent>(Event_OnEquipmentMakeCompletedEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentPickedEvent>(Event_OnUserEquipmentPickedEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentQueueRefreshEvent>(Event_OnEquipmentQueueRefreshEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentMakeCanceledEvent>(Event_OnEquipmentMakeCanceledEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<BuildingUpgradeCompletedEvent>(Event_OnUpgradeCompletedEvent);

		// Handlers are removed before recycling because LayoutProduceQueue adds them again with
		// +=, so a reused slot would otherwise fire twice.
		m_queueItemReusePool.RecycleAllUsingObjects(comp=>{
			comp.onPick -= OnPick;
			comp.onComplete -= OnBuildComplete;
			comp.onCancel -= OnBuildCancel;
			comp.Clean();
		});
	}

	/// <summary>
	/// All tabs are recycled and then one is reused per type in list order. Selection compares IDs,
	/// not references, so a fresh Default or config instance still matches.
	/// </summary>
	private void LayoutEquipTypeTabs(List<EquipmentType> types, EquipmentType selectedType){
		m_tabReusePool.RecycleAllUsingObjects();
		for(int i=0; i<types.Count; i++){
			EquipmentType et = types[i];
			EquipmentFactoryTabViewComponent comp = m_tabReusePool.Reuse();
			bool isSelected = et.ID == selectedType.ID;

			comp.SetOnSelectHandler(OnSelectTab);
			comp.Render(et, isSelected);
		}
	}
	/// <summary>
	/// Only active children are updated. ReloadEquipItems is called without forceUpdate, so
	/// clicking the tab that is already current does not reload.
	/// </summary>
	private void OnSelectTab(EquipmentType type){
		int count = tabsParentTr.childCount;
		for(int index=0; index<count; index++){
			GameObject go = tabsParentTr.GetChild(index).gameObject;
			if(go.activeSelf){
				EquipmentFactoryTabViewComponent efvc = go.GetComponent<EquipmentFactoryTabViewComponent>();
				efvc.SetSelected(efvc.GetEquipmentType().ID == type.ID);
			}
		}

		ReloadEquipItems(type);
	}

	/// <summary>
	/// Draws exactly maxQueue slots: first the produced but unpicked equipment, then queued builds
	/// in enumeration order, then empty slots. Example: maxQueue 4 with 1 produced and 2 builds
	/// gives produced, build, build, empty; builds that do not fit are not drawn.
	/// </summary>
	private void LayoutProduceQueue(IEnumerable<BuildInfo> buildInfos, IList<UserEquipment> producedEquips,  int maxQueue){

		// A null produced list is treated as empty.
		int producedCount = producedEquips != null ? producedEquips.Count : 0;

		//回收所有装置
		m_queueItemReusePool.RecycleAllUsingObjects(comp=>{
			comp.onPick -= OnPick;
			comp.onComplete -= OnBuildComplete;
			comp.onCancel -= OnBuildCancel;
			comp.Clean();
		});

		IEnumerator<BuildInfo> buildEnumerator = buildInfos.GetEnumerator();

		//第一排是已经完成了的，取走了后才释放位置给buildInfos
		for(int i=0; i<maxQueue; i++){
			EquipmentQueueItemViewComponent itemComp = m_queueItemReusePool.Reuse();
			itemComp.FactoryInfo = TCoreSystem<EquipmentFactorySys>.Instance.GetFactoryInfo(m_currentBuilding.m_SerialID, true);
			itemComp.name = "QueueItem_" + i;

			itemComp.onCancel += OnBuildCancel;
			itemComp.onComplete += OnBuildComplete;
			itemComp.onPick += OnPick;

			if(i < producedCount){
				itemComp.RenderProducedEquip(producedEquips[i]);
			}else if (buildEnumerator.MoveNext()){
				itemComp.RenderBuildInfo(buildEnumerator.Current);
			}else{
				itemComp.RenderEmpty();
			}
		}
		// The enumerator is stepped by hand rather than through foreach, so it is disposed
		// explicitly.
		buildEnumerator.Dispose();
	}



	/// <summary>
	/// With config, the result has a leading Default entry (ID -1), then each configured type with
	/// a positive ID in config order; IDs of 0 or below are dropped. Without config, five fixed
	/// types with IDs 1 to 5 are returned and there is no Default entry.
	/// </summary>
	private List<EquipmentType> GetEquipTypes(int buildingID){
		ResEquiptype resEquiptype = null;
		// TryGetValue leaves resEquiptype null when the building ID is absent, which selects the
		// branch below.
		TCoreSystem<GameDataMgr>.Instance.cfg_equipmentTypesDict.TryGetValue(buildingID, out resEquiptype);

		List<EquipmentType> ret = new List<EquipmentType>();

		//测试id
		if(resEquiptype == null){

			ret.Add(new EquipmentType(){ID = 1, Name = "a"});
			ret.Add(new EquipmentType(){ID = 2,Name = "b"});
			ret.Add(new EquipmentType(){ID = 3, Name = "c"});
			ret.Add(new EquipmentType(){ID = 4, Name = "d"});
			ret.Add(new EquipmentType(){ID = 5, Name = "e"});

			return ret;
		}

		List<ResEquipTypeItem> others = resEquiptype.equiptype;

		//因为代表“全部”的那一个虚拟Type在这个配置里不存在
		ret.Add(EquipmentType.Default);
		for(int i=0; i<others.Count; i++){
			ResEquipTypeItem r = others[i];

			if(r.id > 0){
				ret.Add(new EquipmentType(){ID = r.id, Name = r.name});
			}
		}

		return ret;
	}






	/// <summary>
	/// equipList must be replaced before ReloadData, because the scroller pulls counts and cells
	/// from it through the delegate methods. If several entries match jumpToEquipId the last one
	/// wins, and with no match there is no jump.
	/// </summary>
	private void _DoReLoadEquipments(EquipmentType type, int jumpToEquipId = -1){

		equipList = FilterDataWithType(type);

		itemsScroller.ReloadData();

		//发现要滚动
		int exceptJumpIndex = -1;
		for(int i=0; i<equipList.Count; i++){
			EquipmentInfo info = equipList[i];
			if(jumpToEquipId == info.Equip.ID){
				exceptJumpIndex = i;
			}
		}
		if(exceptJumpIndex >= 0){
			// The immediate tween type places the list at the target at once, with no scrolling
			// animation.
			itemsScroller.JumpToDataIndex(exceptJumpIndex, 0f, 0f, true, EnhancedScroller.TweenType.immediate, 0f, null);
		}

	}



	/// <summary>
	/// Opens the resources window with the equipment and this building as parameters.
	/// </summary>
	private void OnClickEquipHelp(EquipmentInfo info){
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

		//打开界面
		TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_resources_window", true, UILayer.Dynamic, info.Equip, m_currentBuilding);
	}




	/// <summary>
	/// Nothing happens if the type has the current ID and forceUpdate is false. Otherwise the list
	/// is reloaded, the type is recorded as current, and JumpToEquipId is cleared, so later reloads
	/// and cell renders that read m_openParams no longer see the jump target.
	/// </summary>
	private void ReloadEquipItems(EquipmentType type, bool forceUpdate = false,int jumpToEquipId = -1){

		//却位置时，tab类表和list及其它数据的问题
		if(_currentType != null && _currentType.ID == type.ID && !forceUpdate){
			return;
		}

		_DoReLoadEquipments(type,jumpToEquipId);

		//更新当前正在浏览的物品类型
		_currentType = type;
		if(m_openParams != null){
			m_openParams.JumpToEquipId = -1;
		}
	}

	//根据类型过滤出符合类型的表格数据
	private List<EquipmentInfo> FilterDataWithType(EquipmentType type){

		// Both branches query at the building's current level.
		int currentLevel = m_currentBuilding.Info.Level;

		List<EquipmentInfo> _equipList = null;
		// ID -1 is EquipmentType.Default, the tab for all types.
		if(type.ID == -1){
			_equipList = TCoreSystem<EquipmentFactoryUpgradeMgr>.Instance.GetEquipmentInfosCanBuild(m_currentBuilding.Config.ID, currentLevel);

			//对显示出来的list排序，装配品质从高到低
			_equipList.Sort((x,y) => {
				int result = y.Equip.qualityID - x.Equip.qualityID;
				if(result == 0){
					int levelDiff = y.Equip.level - x.Equip.level;
					return levelDiff;
				}else{
					return result;
				}
			});
		}else{
			// Passes the current level and currentLevel+1 as bounds, along with the type ID.
			_equipList = TCoreSystem<EquipmentFactoryUpgradeMgr>.Instance.GetEquipmentInfos(m_currentBuilding.Config.ID, currentLevel, currentLevel+1,type.ID);
			_equipList.Reverse(); //服务起算法是从高向低的，客户端要反转过来
		}

		return _equipList;
	}



	public void Click_CloseBtn(){
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		TCoreSystem<UISys>.Instance.CloseWindow(this);
	}

	/// <summary>
	/// Locked equipment and equipment that CanBuild rejects each show a tip and stop here. After
	/// Build only the queue is redrawn directly; the list reloads if Event_OnEquipmentMakeQueued
	/// receives an event for this building.
	/// </summary>
	public void OnSelectEquipment(EquipmentInfo e){
		Debug.Log("build:"+e.Equip.name);
		if(!e.IsUnlocked){
			TCoreSystem<UISys>.Instance.ShowTip( TextData.GetText(201103,m_build_info.name));
			return;
		}

		if(!_currentFactoryComp.CanBuild(e.Equip)){
			TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201102));
			return;
		}

		_currentFactoryComp.Build(e.Equip);
		//b.成功造好那么左右要一起刷新
		RefreshProduceQueue();
	}

	/// <summary>
	/// The base handler always runs first. Temporary buildings stop there, and a factory that is
	/// already upgrading logs an error instead of opening the upgrade window.
	/// </summary>
	protected override void OnClickUpgrade(Transform trans){
		base.OnClickUpgrade(trans);

		if(m_currentBuilding.IsTempObject){
			return;
		}
		EquipmentFactoryComponent fatComp = m_currentBuilding.GetActorComponent<EquipmentFactoryComponent>();

		if(fatComp.IsUpgrading){
			Debug.LogError("is upgrading, cannot upgrade again");
			return;
		}

		TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_upgrade_window", true, UILayer.Dynamic, m_currentBuilding);
	}

	/// <summary>
	/// Cancel and pick pass the slot's buildInfo or userEquip to the factory component; completion
	/// only redraws the queue.
	/// </summary>
	private void OnBuildCancel(EquipmentQueueItemViewComponent vc){
		_currentFactoryComp.CancelBuild(vc.buildInfo);
	}
	private void OnBuildComplete(EquipmentQueueItemViewComponent vc){
		//造完了后再刷新队列状态
		RefreshProduceQueue();
	}
	private void OnPick(EquipmentQueueItemViewComponent vc){
		_currentFactoryComp.Pick(vc.userEquip);
	}






	#region implemented

	/// <summary>
	/// Zero before the first reload, while equipList is still null.
	/// </summary>
	public int GetNumberOfCells (EnhancedScroller scroller){
		if(equipList == null){
			return 0;
		}
		return equipList.Count;
	}

	/// <summary>
	/// Every cell uses the same fixed size of 222 along the scroll axis.
	/// </summary>
	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex){
		return 222f;
	}

	/// <summary>
	/// Handlers are assigned again on every call, after Render fills the cell with the entry at
	/// dataIndex and the current OpenParams, because cells come back with them cleared by
	/// OnRecycleEquipItemCell.
	/// </summary>
	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex){


		EquipmentItemViewComponent cell = scroller.GetCellView(m_equipItemPrefab,dataIndex) as EquipmentItemViewComponent;
		EquipmentInfo info = equipList[dataIndex];
		cell.Render(info, m_openParams);

		cell.onClickEquipmentHelpHandler = OnClickEquipHelp;
		cell.onSelectEquipmentHandler = OnSelectEquipment;

		return cell;

	}

	private void OnRecycleEquipItemCell(EnhancedScrollerCellView c){
		EquipmentItemViewComponent ic = c as EquipmentItemViewComponent;
		ic.onClickEquipmentHelpHandler = null;
		ic.onSelectEquipmentHandler = null;
	}

	private void OnActiveEquipItemCell(EnhancedScrollerCellView cell, int index){

	}






	#endregion

	/// <summary>
	/// Prefab for list cells; it seeds m_itemReusePool and is passed to scroller.GetCellView.
	/// </summary>
	private EquipmentItemViewComponent m_equipItemPrefab;



	private static Comparison<EquipmentInfo> qualityLevelComparison;



}
