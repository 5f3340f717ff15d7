/*
 * Runs an equipment factory building on the client. It mirrors the factory's build queue, unpicked
 * items and queue cap from EquipmentFactorySys, and passes build, cancel, instant-finish and pick
 * requests to that system. Data is loaded once in TryInitData, which runs from either actor
 * instantiation or a building synchronization event; only after that are the global make events
 * subscribed. Those events are filtered by building serial ID. They restart or end the work state
 * through BuildingFsmEvent, refresh the output bubble and toggle the sleep mark. ListQueue
 * supplies the first-in-first-out list that holds the build queue.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;
using SGame;

/// <summary>
/// Equipment factory building component.
/// </summary>
public class EquipmentFactoryComponent : BuildingComponent {

	/// <summary>
	/// Factory info fetched from EquipmentFactorySys. Its free-build events are subscribed in
	/// TryInitData and detached in OnActorUnInst.
	/// </summary>
	EquipmentFactoryInfo m_data;
	/// <summary>
	/// Finished equipment waiting to be picked, taken from m_data. It is null until TryInitData
	/// runs, which is why RefreshOutputIcon checks for null.
	/// </summary>
	List<UserEquipment> producedEquips;
    /// <summary>
    /// Pending builds in order; the front entry is the one the free-make bubble acts on.
    /// </summary>
    ListQueue<BuildInfo> buildQueue;
    /// <summary>
    /// Set once data is loaded, so repeated sync or instantiation calls skip TryInitData; cleared
    /// in UnInitialize.
    /// </summary>
    bool m_hasInitialized;

    public EquipmentFactoryComponent()
        : base(){
    }

	public override void OnSelect(Building building){
		base.OnSelect (building);
		// Opens the factory window with the selected building as its argument.
		TCoreSystem<UISys>.Instance.OpenWindow ("zhizao/zhizao_window",true, UILayer.Dynamic, building);
	}

	public List<UserEquipment> GetProducedEquips()
	{
		return producedEquips;
	}

    /// <summary>
    /// Capacity shared by queued and finished-but-unpicked items. It is loaded from the factory
    /// info and can be raised locally up to 5 by AddMaxBuildQueue.
    /// </summary>
    public int MaxBuildQueue { get; private set; }

    public IEnumerable<BuildInfo> GetBuildInfos()
    {
        return this.buildQueue;
    }

    #region client requirement

    /// <summary>
    /// Counts queued and unpicked items together against the cap. With MaxBuildQueue 3, two queued
    /// builds plus one uncollected item gives 3 &lt; 3, which is false. The equipment argument does
    /// not affect the result.
    /// </summary>
    public bool CanBuild(ResEquipment e)
    {
        return this.buildQueue.Count + this.producedEquips.Count < MaxBuildQueue;
    }


    /// <summary>
    /// Only checks capacity and hands the request to EquipmentFactorySys; the queue change arrives
    /// later through EquipmentMakeQueuedEvent.
    /// </summary>
    public void Build(ResEquipment e)
    {
        if (!CanBuild(e))
        {
            Debug.LogError("busy!");
            return;
        }

        TCoreSystem<EquipmentFactorySys>.Instance.Build(e, this.GetOwner() as Building);
    }

    public void CancelBuild(BuildInfo bi)
    {
        int buildingId = this.GetOwner().m_SerialID;
        // Failure shows the server's message as a tip; on success, the cancel event handler
        // updates the state.
        TCoreSystem<EquipmentFactorySys>.Instance.CancelBuild(bi, buildingId, delegate (bool succ, string errmsg)
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            }
        });
    }

    public void AddMaxBuildQueue()
    {
        // Capacity stops at 5 and further calls do nothing; CanAddBuildQueue uses the same bound.
        if (MaxBuildQueue < 5)
        {
            MaxBuildQueue += 1;
        }
    }

    public bool CanAddBuildQueue()
    {
        return MaxBuildQueue < 5;
    }

    #endregion

    /// <summary>
    /// Turns the queue into a building state-machine event: an empty queue sends WorkFinished,
    /// otherwise StartWork. It is called after loading and whenever a build is queued or cancelled.
    /// </summary>
    private void StartBuild() {
		BuildingFsmEvent bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
        if (this.buildQueue.Count == 0)
        {
            bevt.Event = BuildingEvent.WorkFinished;
            GetOwner().SendActorComponentEvent(bevt);
            return;
        }
        bevt.Event = BuildingEvent.StartWork;
        GetOwner().SendActorComponentEvent(bevt);
    }

    void OnMakeCountDown(float leftTime,float deltaTime,object context)
    {
        Debug.Log("build equip, leftTime:" + leftTime);
    }

    /// <summary>
    /// Asks the game server to resend this building's make info, keyed by its serial ID.
    /// </summary>
    void OnMakeComplete(object context)
    {
        int buildingId = this.GetOwner().m_SerialID;
        CSMsg c = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(PBMessageType.REFRESH_MAKE_INFO);
        c.stBody.stRefreshMakeInfoReq.iUidBuilding = buildingId;
        TCoreSystem<NetworkSys>.Instance.SendCSMsg(c, NetConnectionType.GameServer);
    }

    #region life cycle
    public override void Initialize()
    {
        base.Initialize();

        // The sync event can arrive after instantiation, so it is a second entry point into
        // TryInitData.
        this.m_OwnerActor.RegisterComponentEvent<BuildingSynchronizedEvt>(OnBuildingSynchronized);
    }

    
    void OnBuildingSynchronized(IActorComponentEvent evt)
    {
        TryInitData();
    }

    public override void OnActorDidInst(SceneActor actor)
    {
        base.OnActorDidInst(actor);
        
        TryInitData();

        RefreshOutputIcon();
    }

    /// <summary>
    /// Runs at most once per initialization and never for a temporary building object. It copies
    /// the lists and cap, hooks the free-build events and registers global listeners, then calls
    /// StartBuild and sets the sleep mark, so the state machine starts from the loaded queue.
    /// </summary>
    void TryInitData()
    {
        if (m_hasInitialized)
        {
            return;
        }
        Building building = GetOwner() as Building;
        if (building.IsTempObject)
        {
            return;
        }
        this.m_data = TCoreSystem<EquipmentFactorySys>.Instance.GetFactoryInfo(GetOwner().m_SerialID, true);
        this.producedEquips = m_data.ProducedEquips;
        this.buildQueue = m_data.BuildQueue;
        this.MaxBuildQueue = m_data.MaxBuildQueue;
        
        m_data.onFreeBuildAvailable += HandleOnFreeMakeAvailable;
        m_data.onFreeBuildDisappear += HandleOnFreeBuildDisappear;

        RegisterNotificationHandler();

        StartBuild();

        RefreshSleepMark(building);

        m_hasInitialized = true;
    }

    public override void OnClickFreeMakeBubble(BuildingBubbleView v)
    {
        base.OnClickFreeMakeBubble(v);
        Building building = GetOwner() as Building;
        
        // Peek returns null on an empty queue instead of throwing, which the check below relies
        // on.
        BuildInfo bi = m_data.BuildQueue.Peek();
        if (bi == null)
        {
            Debug.LogError("no make info available");
            return;
        }

        // Asks the server to finish the front build at once. Success plays the diamond-spend
        // sound; failure shows the server's message.
        TCoreSystem<EquipmentFactorySys>.Instance.FinishImmediately(bi, m_data.BuildingID,
            delegate (bool succ, string errmsg)
            {
                if (succ)
                {
                    TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.SPEND_DIAMOND, 1f);
                }
                else
                {
                    TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                }
            });
    }


    void HandleOnFreeMakeAvailable(EquipmentFactoryInfo info)
    {
        Debug.LogWarning("show free make");
        DisplayFreeMakeBubble();
    }

    void HandleOnFreeBuildDisappear(EquipmentFactoryInfo info)
    {
        Debug.LogWarning("hide free make");
        DisappearFreeMakeBubble();
    }


    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);

        RefreshOutputIcon();
    }

	public override void OnActorUnInst(SceneActor actor)
	{
		base.OnActorUnInst (actor);

        // Hides the bubble and detaches the global listeners and the free-build handlers added in
        // TryInitData. m_data is null if TryInitData never ran.
        DisappearOutputBubble();

        UnRegisterNotificationHandler();

        if (this.m_data != null)
        {
            m_data.onFreeBuildAvailable -= HandleOnFreeMakeAvailable;
            m_data.onFreeBuildDisappear -= HandleOnFreeBuildDisappear;
        }
    }

    public override void UnInitialize()
    {
        base.UnInitialize();
        // Lets TryInitData load again after the component is initialized anew.
        m_hasInitialized = false;
    }
    #endregion


    #region notification
    void RegisterNotificationHandler()
    {
        TCoreSystem<EventSys>.Instance.AddListener<EquipmentMakeQueuedEvent>(OnEquipmentMakeQueuedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<EquipmentMakeCanceledEvent>(OnEquipmentMakeCanceledEvent);
        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentPickedEvent>(OnUserEquipmentPickedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<EquipmentMakeCompletedEvent>(OnEquipmentMakeCompletedEvent);
    }

    void UnRegisterNotificationHandler()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentMakeQueuedEvent>(OnEquipmentMakeQueuedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentMakeCanceledEvent>(OnEquipmentMakeCanceledEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentPickedEvent>(OnUserEquipmentPickedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentMakeCompletedEvent>(OnEquipmentMakeCompletedEvent);

    }

    void OnEquipmentMakeQueuedEvent(EquipmentMakeQueuedEvent evt)
    {
        // The events are global, so each handler ignores those for other buildings by comparing
        // serial IDs.
        if (evt.BuildingID == GetOwner().m_SerialID)
        {
            // A count of exactly one means the new build is the only entry, so the factory was
            // idle and must switch to work. With more entries it is already working.
            if (this.buildQueue.Count == 1)
            {
                StartBuild();
            }
            RefreshSleepMark(GetOwner() as Building);
        }
    }

    void OnEquipmentMakeCanceledEvent(EquipmentMakeCanceledEvent evt)
    {
        if (evt.BuildingID == GetOwner().m_SerialID)
        {
            // Recomputes the work state from the remaining queue; cancelling the last build leads
            // to WorkFinished.
            StartBuild();
            RefreshSleepMark(GetOwner() as Building);

        }
    }

    void OnUserEquipmentPickedEvent(UserEquipmentPickedEvent evt)
    {
        if (evt.BuildingID == GetOwner().m_SerialID)
        {
            RefreshOutputIcon();
        }
    }

    void OnEquipmentMakeCompletedEvent(EquipmentMakeCompletedEvent evt)
    {
        if (evt.BuildingID == GetOwner().m_SerialID)
        {
            // When the last queued build completes, the building leaves the work state; otherwise
            // the next build keeps it working.
            if (buildQueue.Count == 0)
            {
                BuildingFsmEvent bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
                bevt.Event = BuildingEvent.WorkFinished;
                GetOwner().SendActorComponentEvent(bevt);
            }
            
            RefreshOutputIcon();
            RefreshSleepMark(GetOwner() as Building);
        }
    }
    #endregion
    
    void RefreshOutputIcon()
    {
        // Shows the icon of the oldest unpicked item. With no items, or before data is loaded, the
        // bubble is hidden.
        if (producedEquips != null && producedEquips.Count > 0)
        {
            Sprite icon = producedEquips[0].Equip.GetIconSprite();
            DisplayOutputBubble(icon);
        }
        else
        {
            DisappearOutputBubble();
        }
    }

    void RefreshSleepMark(Building building) {

        // The sleep mark shows only when nothing is queued.
        if (this.buildQueue.Count > 0) {
            building.BuildingViewComponent.SetSleepMark (false);
        } else {
            building.BuildingViewComponent.SetSleepMark (true);
        }
    }

	/// <summary>
	/// Sends the pick request, reports a craft analytics event and hides the bubble at once without
	/// waiting for the server. UserEquipmentPickedEvent later refreshes the icon if more items
	/// remain.
	/// </summary>
	public void Pick(UserEquipment userEquip) {
        int buildingId = GetOwner().m_SerialID;
        TCoreSystem<EquipmentFactorySys>.Instance.Pick(userEquip, buildingId);
        AppsFlyerMgr.AFEvent(AppsFlyerEvent.craft);
        DisappearOutputBubble();
	}

	public override void OnClickOutputBubble (BuildingBubbleView v)
	{
		base.OnClickOutputBubble (v);

        // 播放声音
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.SET_EQUIPMENT, 1f);

        if (producedEquips != null && producedEquips.Count > 0)
		{
			// Collects the first item, matching the icon RefreshOutputIcon shows. The effect flies
			// one copy of the item's icon from the bubble's screen position.
			var userEquip = producedEquips[0];
			Pick(userEquip);
			Vector2 v2 = UIUtility.GetScreenPos(v.transform);
			TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect (ResourceCollectSys.ResType.Equip, v2, 1, userEquip.Equip.GetIconSprite());	
		}
		else
		{
			Debug.LogError("no produced equip");	
		}	
	}
}

/// <summary>
/// A List&lt;T&gt; used as a FIFO queue. The hidden methods throw, so through a ListQueue reference
/// items enter only at the end via Enqueue and leave from the front. Calls made through a
/// List&lt;T&gt; or interface reference still reach the base methods, since new only hides them.
/// </summary>
public class ListQueue<T> : List<T>
{
    public ListQueue() : base()
    {

    }

    public new void Add(T item)
    {
        throw new NotSupportedException();
    }

    public new void AddRange(IEnumerable<T> collection)
    {
        throw new NotSupportedException();
    }

    public new void Insert(int index, T item)
    {
        throw new NotSupportedException();
    }

    public new void InsertRange(int index, IEnumerable<T> collection)
    {
        throw new NotSupportedException();
    }

    public new void Reverse()
    {
        throw new NotSupportedException();

    }

    public new void Reverse(int index, int count)
    {
        throw new NotSupportedException();

    }

    public new void Sort()
    {
        throw new NotSupportedException();

    }

    public new void Sort(Comparison<T> comparison)
    {
        throw new NotSupportedException();

    }

    public new void Sort(IComparer<T> comparer)
    {
        throw new NotSupportedException();

    }

    public new void Sort(int index, int count, IComparer<T> comparer)
    {
        throw new NotSupportedException();

    }

    public void Enqueue(T item)
    {
        base.Add(item);
    }

    public T Dequeue()
    {
        // On an empty queue the list indexer throws ArgumentOutOfRangeException. RemoveAt(0)
        // shifts the remaining items down one place.
        T t = base[0];
        this.RemoveAt(0);
        return t;
    }

    public T Peek()
    {
        // Returns default(T), which is null for reference types, when empty, rather than throwing
        // like Dequeue.
        if (this.Count > 0)
        {
            return base[0];
        }
        return default(T);
    }
}
