/*
 * Client-side world-map actors for mines and marching troops, built from server-driven integer and
 * string attributes. Both factories build a create param from the server id (and, for mines,
 * position properties), create the actor, then call InitFromAttributes. That call reads config or
 * march attributes and pushes name, icon, level, owner flag or position into a view component. A
 * mine's view keeps an iso position and label and flag renderers found lazily under child paths of
 * its prefab; a troop places itself between start and target by elapsed time and sends a start
 * event to its FSM component. A mine adds attribute change handlers on instantiation and removes
 * them on uninstantiation, while a troop releases its arrival countdown at that point.
 */
using System;
using UnityEngine;
using SkyWarProto;
using zenrelin;


/// <summary>
/// A mine on the world map. Its config row is resolved in InitFromAttributes, and Name, IsGoldMine,
/// GetMaxAmmount, GetDiggestSpeed and GetResIconSprite all read that row, so they depend on that
/// call having found it; only Name guards against a missing row.
/// </summary>
public class WorldMine : WorldEntity
{
    public int Level;
    /// <summary>
    /// Config row looked up by the mine id attribute; stays null when the table has no entry for
    /// that id.
    /// </summary>
    private ResMapMine m_config;


    private enum CollectState
    {
        Idle,
        Collecting,
    }

    public WorldMine()
    {
    }




    public string Name
    {
        get
        {
            // Logs and returns a placeholder when InitFromAttributes found no config row.
            if (m_config == null)
            {
                Debug.LogError("config is null");
                return "[NO CONFIG]";
            }
            return m_config.Name;
        }
    }

    public override ActorType GetSceneActorType()
    {
        return ActorType.WorldMine;
    }


    #region Position
    /// <summary>
    /// Stored on the view component, so reading or writing it needs the component added in
    /// RegisterActorComponent.
    /// </summary>
    public override Vector2 Position
    {
        get { return ViewComponent.IsoPosition; }
        set { ViewComponent.IsoPosition = value;}
    }
    #endregion Position

    #region Actor

    /// <summary>
    /// Adds the view after the base components; ViewComponent and Position fetch it by type and
    /// would find nothing without this step.
    /// </summary>
    public override void RegisterActorComponent()
    {
        base.RegisterActorComponent();

        AddActorComponent<WorldMineViewComponent>(new WorldMineViewComponent());
    }
    #endregion Actor


    #region Component
    public WorldMineViewComponent ViewComponent
    {
        get { return GetActorComponent<WorldMineViewComponent>(); }
    }
    #endregion Component



    #region Attribute
    /// <summary>
    /// Key 18007 is the same attribute OwnerUID reads, so any change to it re-evaluates the occupy
    /// flag; all other keys are ignored.
    /// </summary>
    void OnIntAttributeChanged(int key, int oldVal,int newVal)
    {
        const int PROP_MineID = 18007;

        switch (key)
        {
            case PROP_MineID:
                Debug.Log("UidCity changed to:" + newVal);
                RefreshOwnerState();
                break;
        }
    }

    private void OnStringAttributeChanged(int key, string oldVal, string newVal)
    {
    }


    public override void OnPropertyUpdated()
    {
        base.OnPropertyUpdated();
    }


    /// <summary>
    /// Subscribes both attribute handlers, then resizes the GameObject's IsoBoxCollider to a flat 1
    /// by 0.1 by 1 box lowered by 0.2 on its vertical axis. The GameObject is expected to carry
    /// that collider.
    /// </summary>
    public override void NotifyInst(object actor_data)
    {
        base.NotifyInst(actor_data);

        mActorAttribute.OnModifyIntAttributeEvent.RegisterHandler(OnIntAttributeChanged);
        mActorAttribute.OnModifyStringAttributeEvent.RegisterHandler(OnStringAttributeChanged);

        var isoBoxCollider = gameObject.GetComponent<UltimateIsometricToolkit.physics.IsoBoxCollider>();
        isoBoxCollider.Size = new Vector3(1, 0.1f, 1);
        isoBoxCollider.Center = new Vector3(0, -0.2f, 0);

    }

    /// <summary>
    /// Removes the same two handlers added in NotifyInst so a removed mine stops receiving
    /// attribute events.
    /// </summary>
    public override void NotifyUnInst()
    {
        base.NotifyUnInst();
        mActorAttribute.OnModifyIntAttributeEvent.UnregisterHandler(OnIntAttributeChanged);
        mActorAttribute.OnModifyStringAttributeEvent.UnregisterHandler(OnStringAttributeChanged);
    }

    #endregion Attribute


    /// <summary>
    /// Every mine uses the same prefab path; the id argument does not change it.
    /// </summary>
    public override SceneActorPrefabInfo GetSceneActorPrefabInfo(int id)
    {
        SceneActorPrefabInfo info = new SceneActorPrefabInfo();
        info.m_ResourcePath = "Assets/XGame/Resources/Prefab/World/Mine/Mine.prefab";
        return info;
    }

    /// <summary>
    /// Looks up the config row by integer attribute 18003, then fills the view's name, icon sprite
    /// (loaded as "Mine/" plus the model name) and level, and finally sets the flag. When the row
    /// is missing it logs and returns early, leaving the view unset and m_config null.
    /// </summary>
    public override void InitFromAttributes()
    {
        base.InitFromAttributes();


        //init configs
        int mineID = mActorAttribute.GetIntAttribute(18003);
        m_config = TCoreSystem<TableLoader>.Instance.GetEntry<ResMapMineList>(mineID) as ResMapMine;
        if (m_config == null)
        {
            Debug.LogError("cannot find the config for ResMapMind:" + mineID);
            return;
        }


        ViewComponent.SetName(m_config.Name);

        string iconName = "Mine/" + m_config.Model;
        Sprite sprite = GameUtils.LoadUISprite(iconName);
        ViewComponent.SetSprite(sprite);

        ViewComponent.SetLevel(m_config.Level);

        RefreshOwnerState();

    }

    /// <summary>
    /// Three flag states: no owner (OwnerUID not above zero) hides the flag, an owner equal to the
    /// player's city id shows the own flag, and any other positive id shows the other-owner flag.
    /// </summary>
    private void RefreshOwnerState()
    {
        if (this.HasOwner())
        {
            if (this.IsOwnToMe())
            {
                ViewComponent.SetOccupyState(WorldMineViewComponent.OccupyState.ByMe);
            }
            else
            {
                ViewComponent.SetOccupyState(WorldMineViewComponent.OccupyState.ByOthers);
            }
        }
        else
        {
            ViewComponent.SetOccupyState(WorldMineViewComponent.OccupyState.Empty);
        }
    }
    /// <summary>
    /// Compares the config's item id with the fixed constant 10000; needs m_config to be set.
    /// </summary>
    public bool IsGoldMine()
    {
        return (m_config.Item == 10000);
    }



    /// <summary>
    /// Estimates what is left: for an owned mine it subtracts speed per hour times seconds elapsed
    /// since diggestStartTime, divided by 3600 and rounded. Example: baseCount 500, speed 360 and
    /// 1800 seconds elapsed give 500 - 180 = 320. An unowned mine returns baseCount unchanged, and
    /// the result is clamped at zero.
    /// </summary>
    public int GetCurrentAmmount(int baseCount, uint diggestStartTime)
    {
        int retCount = baseCount;
        if (HasOwner())
        {
            uint oldTime = diggestStartTime;
            uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            // Unsigned subtraction wraps to a huge value when the start time is ahead of the
            // current time, which is why the next check resets the elapsed time to zero.
            uint diff = currentTime - oldTime;
            if (currentTime < oldTime)
            {
                diff = 0;
            }
            // The long cast keeps speed times seconds from overflowing int before the division by
            // 3600.
            retCount -= Mathf.RoundToInt((GetDiggestSpeed() * (long)diff) / 3600f);
            if (retCount < 0)
            {
                retCount = 0;
            }

        }
        return retCount;
    }

    public int GetMaxAmmount()
    {
        return m_config.Number;
    }

    public int GetDiggestSpeed()
    {
        return m_config.Speed;
    }

    /// <summary>
    /// Finds the item row for the mine's resource item and returns its icon; assumes both the mine
    /// config and the item row exist.
    /// </summary>
    public Sprite GetResIconSprite()
    {
        int resType = m_config.Item;
        ResItem resEntry = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(resType) as ResItem;
        return resEntry.GetIconSprite();

    }

    /// <summary>
    /// Does not check HasOwner itself; RefreshOwnerState calls it only after HasOwner succeeds.
    /// </summary>
    public bool IsOwnToMe()
    {
        return (OwnerUID == TCoreSystem<WorldSys>.Instance.MyCityInfo.Id);
    }

    public bool IsOwnByOthers()
    {
        return (HasOwner() && OwnerUID != TCoreSystem<WorldSys>.Instance.MyCityInfo.Id);
    }

    public bool HasOwner()
    {
        return OwnerUID > 0;
    }

    /// <summary>
    /// Owner id read from integer attribute 18007; any value above zero counts as owned.
    /// </summary>
    public int OwnerUID
    {
        get
        {
            int prop_ownerID = 18007;

            return mActorAttribute.GetIntAttribute(prop_ownerID);
        }
    }
}


/// <summary>
/// Plain holder for a mine's current amount, the start time of its current state and the raw server
/// snapshot; it computes nothing.
/// </summary>
public class MineDetailInfo
{
    //current ammount
    public int Ammount { get; set; }

    //current state start time
    //idle -> start time
    //collecting -> start time
    public uint CurrentStateStartTime { get; set; }

    //raw data
    public BMMineSnapshoot Data { get; set; }
}


/// <summary>
/// Carries the iso position read from server properties into OnCreateActor.
/// </summary>
public class WorldMineCreateParam : ActorCreateParam
{
    public Vector2 Position;
}

[RegisterActoryFactory(typeof(WorldMineFactory))]
public class WorldMineFactory : DrivenActorFactory<WorldMine>
{

    public override ActorType GetSceneActorType()
    {
        return ActorType.WorldMine;
    }

    /// <summary>
    /// Uses the server id as both serial and prefab id, and reads integer properties 18009 and
    /// 18010 as iso x and y, kept in the base m_PosX and m_PosY fields and as a Vector2.
    /// </summary>
    protected override ActorCreateParam GetCreateParam(int id, IServerDrivenDataPropsIterator propIterator)
    {
        WorldMineCreateParam param = new WorldMineCreateParam();
        param.m_SerialID = id;
        param.m_PrefabID = id;
        const int PROP_PosX = 18009;
        param.m_PosX = propIterator.GetInt(PROP_PosX);
        const int PROP_PosY = 18010;
        param.m_PosY = propIterator.GetInt(PROP_PosY);

        param.Position = new Vector2(param.m_PosX, param.m_PosY);

        return param;
    }


    /// <summary>
    /// InitFromAttributes runs after base creation returns, so config, label, icon, level and flag
    /// are applied to the built actor.
    /// </summary>
    public override SceneActor Create(int id,  IServerDrivenDataPropsIterator propIterator)
    {
        var sceneActor = base.Create(id, propIterator);
        var worldMine = sceneActor as WorldMine;
        worldMine.InitFromAttributes();
        return sceneActor;
    }

    /// <summary>
    /// Applies the create-time position and forces a transform write, because the IsoPosition
    /// setter only writes when an iso transform already exists.
    /// </summary>
    protected override void  OnCreateActor(WorldMine actor, ActorCreateParam param)
    {
        base.OnCreateActor(actor, param);
        var minieCreateParam = param as WorldMineCreateParam;
        
        actor.ViewComponent.IsoPosition = minieCreateParam.Position;
        actor.ViewComponent.TryUpdatePos(true);
    }


}

/// <summary>
/// View for a mine: keeps the iso position, writes it to the iso transform once one exists, and
/// fills label, flag, icon and level renderers found under fixed child paths of the prefab. Each
/// renderer is looked up on first use and cached in a field.
/// </summary>
public class WorldMineViewComponent : ActorViewComponent
{
    /// <summary>
    /// Set whenever IsoPosition changes and cleared only after a write to the iso transform, so a
    /// position set before the transform exists stays pending.
    /// </summary>
    private bool m_needUpdatePos = false;
    private Vector2 m_isoPosition;
    public enum OccupyState
    {
        Empty,
        ByMe,
        ByOthers
    }

    public override ActorComponent.UpdateType m_UpdateType
    {
        // Not ticked by the update loop; positions are pushed from the setter, OnCreateActor and
        // instantiation instead.
        get { return ActorComponent.UpdateType.NoUpdate; }
    }

    public Vector2 IsoPosition
    {
        get
        {
            return m_isoPosition;
        }
        set
        {
            m_isoPosition = value;
            m_needUpdatePos = true;
            TryUpdatePos();
        }
    }

    /// <summary>
    /// Forces a position write once the model is instantiated, covering positions set earlier.
    /// </summary>
    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        TryUpdatePos(true);
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
    }

    /// <summary>
    /// Does nothing without an iso transform. Otherwise writes iso (x, y) as the 3D point (x, 0, y)
    /// when a position is pending or isForceUpdate is set, then clears the pending flag.
    /// </summary>
    public override void TryUpdatePos(bool isForceUpdate = false)
    {
        if (m_CurrentIsoTrans != null)
        {
            if (m_needUpdatePos || isForceUpdate)
            {
                m_CurrentIsoTrans.Position = new Vector3(IsoPosition.x, 0, IsoPosition.y);
                
                m_needUpdatePos = false;
            }

        } 
    }



    private TextMesh m_textMesh;
    /// <summary>
    /// Looks up the TextMesh under container/name only while none is cached; when the node is
    /// missing it logs and caches nothing, so the next call searches again.
    /// </summary>
    public void SetName(string name)
    {
        if (m_textMesh == null)
        {
            var go = GetOwner().gameObject;
            var tr = go.transform.FindChild("container/name");
            if (tr != null)
            {
                m_textMesh = tr.GetComponent<TextMesh>();
            }
            else
            {
                Debug.LogError("cannot find name node");
            }
        }
        if (m_textMesh != null)
        {
            m_textMesh.text = name;
        }
        else
        {
            Debug.LogError("m_textMesh is null");
        }
    }


    private SpriteRenderer flagRenderer;
    /// <summary>
    /// Shows the flag under container/flag/ico with the own or other-owner sprite, or hides it for
    /// Empty; the renderer is found on the first call and cached.
    /// </summary>
    public void SetOccupyState(OccupyState s)
    {
        if (flagRenderer == null)
        {
            var go = GetOwner().gameObject;
            var tr = go.transform.FindChild("container/flag/ico");
            if (tr != null)
            {
                flagRenderer = tr.GetComponent<SpriteRenderer>();
            }
            else
            {
                Debug.LogError("cannot find flag/ico node");
            }
        }
        switch (s)
        {
            case OccupyState.ByMe:
                flagRenderer.gameObject.SetActive(true);
                flagRenderer.sprite = GameUtils.LoadUISprite("Mine/ico_flag_me");
                break;
            case OccupyState.ByOthers:
                flagRenderer.gameObject.SetActive(true);
                flagRenderer.sprite = GameUtils.LoadUISprite("Mine/ico_flag_enemy");
                break;
            case OccupyState.Empty:
                flagRenderer.gameObject.SetActive(false);
                break;
        }

    }

    private SpriteRenderer iconRenderer;
    /// <summary>
    /// Same lazy lookup as the label, under container/sprite.
    /// </summary>
    public void SetSprite(Sprite s)
    {
        if (iconRenderer == null)
        {
            var tr = GetOwner().gameObject.transform;
            var child = tr.FindChild("container/sprite");
            iconRenderer = child.GetComponent<SpriteRenderer>();
        }
        iconRenderer.sprite = s;
    }

    private TextMesh lvText;
    /// <summary>
    /// Same lazy lookup under container/level; the number is written as plain text.
    /// </summary>
    public void SetLevel(int lv)
    {
        if (lvText == null)
        {
            var tr = GetOwner().gameObject.transform;
            var child = tr.FindChild("container/level");
            lvText = child.GetComponent<TextMesh>();
        }
        lvText.text = lv.ToString();
    }
}


/// <summary>
/// A marching troop on the world map. Its route, start time and expedition state come from integer
/// attributes, and InitFromAttributes turns them into an FsmContext, a starting position, an
/// arrival countdown and one start event for the FSM component.
/// </summary>
public class WorldTroop : WorldEntity
{
    /// <summary>
    /// Route and timing for the current march; isInBackway records that a return march is already
    /// underway.
    /// </summary>
    public class FsmContext
    {
        public Vector2 startPoint;
        public Vector3 targetPoint;
        public uint startTime;
        public uint arriveTime;
        public bool isInBackway;
        
    }

    /// <summary>
    /// Countdown registered with CountdownSys for the remaining march time; NotifyUnInst
    /// unregisters it.
    /// </summary>
    private CountDown m_arriveCountDown;

    public WorldTroop()
    {
    }
    
    /// <summary>
    /// Maps the view's 3D iso position to 2D by taking x and z; the setter puts y into z with
    /// height 0. A missing view yields zero and an error log.
    /// </summary>
    public override Vector2 Position
    {
        get
        {
            if (ViewComponent == null)
            {
                Debug.LogError("no ViewComponent");
                return Vector2.zero;
            }
            
            var p = ViewComponent.IsoPosition;
            return new Vector2(p.x, p.z);
        }
        set { ViewComponent.SetIsoPos(new Vector3(value.x,0,value.y)); }
    }
    public WorldTroopViewComponent ViewComponent
    {
        get
        {
            
            return GetActorComponent<WorldTroopViewComponent>();
        }
    }

    public WorldTroop.FsmContext FSMContext
    {
        get;
        set;
    }

    public CountDown ArriveCountDown
    {
        get { return m_arriveCountDown; }
    }

    #region Actor
    public override ActorType GetSceneActorType()
    {
        return ActorType.WorldTroop;
    }
    public override void RegisterActorComponent()
    {
        base.RegisterActorComponent();
        
    }
    public override void NotifyInst(object actor_data)
	{
 		base.NotifyInst(actor_data);
        mActorAttribute.OnModifyIntAttributeEvent.RegisterHandler(OnIntValChanged);
	}
    private void OnIntValChanged(int valId, int oldval, int newval)
    {
    }
	

	/// <summary>
	/// Releases the arrival countdown and clears the field, so a later RefreshArriveCountDown does
	/// nothing.
	/// </summary>
	public override void NotifyUnInst()
    {
 		base.NotifyUnInst();
        Debug.Log("[WorldTroop UnInst] clean CountDown");
        if(m_arriveCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_arriveCountDown);
            m_arriveCountDown = null;
        }
    }
	#endregion Actor
    public override SceneActorPrefabInfo GetSceneActorPrefabInfo(int id)
    {
        SceneActorPrefabInfo info = new SceneActorPrefabInfo();
        info.m_ResourcePath = "Assets/XGame/Resources/Prefab/World/Troop/Troop.prefab";
        return info;
    }


    /// <summary>
    /// Needs FSMContext from InitFromAttributes. While the troop is outbound it re-reads the
    /// expedition state; on the first switch to a return state Recall runs, and because Recall sets
    /// isInBackway, later updates skip this block.
    /// </summary>
    public override void OnPropertyUpdated()
    {
        base.OnPropertyUpdated();
        if(!FSMContext.isInBackway)
        {
            UpdateState();
            if (CurrentState == State.OnBackFromAttack || CurrentState == State.OnBackFromMine)
            {
                Recall();
            }
        }
    }
    #region State
    public enum State
    {
        OnWayToAttack,
        OnBackFromAttack,
        OnWayToMine,
        OnBackFromMine,
    }

    /// <summary>
    /// These three properties read attribute 15007 directly and compare it with fixed raw values;
    /// ShouldDestroyClientModel accepts two of them.
    /// </summary>
    public bool IsInBackWayFromAttack
    {
        get
        {
            int intVal = mActorAttribute.GetIntAttribute(15007);
            return (intVal == 4);
        }
    }

    /// <summary>
    /// Holds the enum's first member until UpdateState sees a known expedition state.
    /// </summary>
    State CurrentState
    {
        get;
        set;
    }
    public bool IsInBackWayFromMine
    {
        get
        {
            int intVal = mActorAttribute.GetIntAttribute(15007);
            return (intVal == 6);
        }

    }

    public bool ShouldDestroyClientModel
    {
        get
        {
            int intVal = mActorAttribute.GetIntAttribute(15007);
            return (intVal == 5 || intVal == 7);
        }
    }

    /// <summary>
    /// Translates the expedition attribute into the local State; values outside the four cases keep
    /// the previous State.
    /// </summary>
    void UpdateState()
    {
        int intVal = mActorAttribute.GetIntAttribute(15007);
        switch (intVal)
        {
            case (int)(ExpeditionState.BackFromMine):
                CurrentState = State.OnBackFromMine;
                break;
            case (int)(ExpeditionState.BackFromHurt):
                CurrentState = State.OnBackFromAttack;
                break;
            case (int)(ExpeditionState.GoHurt):
                CurrentState = State.OnWayToAttack;
                break;
            case (int)(ExpeditionState.GoingMine):
                CurrentState = State.OnWayToMine;
                break;
            default:
                break;
        }
    }
    #endregion
    

    #region Esential Properties
    /// <summary>
    /// Builds the march from attributes: a start time more than 3 seconds ahead or an arrival
    /// already past destroys the actor; otherwise the troop is placed by elapsed fraction, the
    /// arrival countdown is registered and one start event matching State is sent.
    /// </summary>
    public override void InitFromAttributes()
    {
        base.InitFromAttributes();

        //client event init
        FSMContext = new WorldTroop.FsmContext();

        //init model model based on attribute
        uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        var startTime = this.MarchStartTime;
        var arriveTime = this.MarchArriveTime;
        var startPos = this.StartPoint;
        var targetPos = this.TargetPoint;

        const int timeDiffThreshold = 3;
        // When current < start the unsigned difference wraps, and the int cast turns it back into
        // the negative gap. Example: current 100 and start 105 give -5, abs 5 > 3, so the troop is
        // destroyed; start 102 gives 2 and is tolerated, with progress kept at 0.
        if (currentTime < startTime && Mathf.Abs((int)(currentTime - startTime)) > timeDiffThreshold)
        {
            Debug.LogError("worldTroop start time invalid, destroy self!");
            Debug.Log("currTime:" + currentTime + ", startTime:" + startTime);
            DestroySelf();
            return;
        }
        // MarchArriveTime returns 0 when speed is 0, so such a troop fails this check whenever the
        // current time is positive.
        if (arriveTime < currentTime)
        {
            Debug.LogError("worldTroop arrive time invalid, destroy self! ArriveTime:"
                + arriveTime + ", CurrentTime:" + currentTime);
            DestroySelf();
            return;
        }


        // A zero duration falls back to 60 seconds so the progress division below cannot divide by
        // zero.
        uint useTime = arriveTime - startTime;
        if (useTime <= 0)
        {
            Debug.LogError("use time <=0");
            useTime = 60;
        }

        UpdateState();

        FSMContext.startPoint = StartPoint;
        FSMContext.targetPoint = TargetPoint;
        FSMContext.startTime = startTime;
        FSMContext.arriveTime = arriveTime;
        // A troop that is already returning when created is marked so OnPropertyUpdated will not
        // call Recall for it.
        FSMContext.isInBackway = (CurrentState == State.OnBackFromAttack || CurrentState == State.OnBackFromMine);

        Debug.LogWarning("CurrentTime:" + currentTime);
        Debug.LogWarning("StartTime:" + startTime);
        Debug.LogWarning("ArriveTime:" + arriveTime);
        Debug.LogWarning("UseTime:" + useTime);
        // Progress stays 0 when the start is slightly ahead. Example: start 100, arrive 160 and
        // current 130 give useTime 60 and percent 0.5, placing the troop midway; Vector2.Lerp
        // clamps percent to 0 through 1.
        float percent = 0;
        if (currentTime >= startTime)
        {
            percent = (currentTime - startTime + 0.0f) / useTime;
        }

        Debug.Log("percent:" + percent);
        Debug.Log("startpos:" + startPos);
        Debug.Log("arrivepos:" + targetPos);

        Vector2 troopCurrentPos = Vector2.Lerp(startPos, targetPos, percent);

        Debug.Log("init troop pos:" + troopCurrentPos);
        Position = troopCurrentPos;

        // Registered for the remaining time (160 - 130 = 30 in the example) with interval argument
        // 1, while TotalTime is set to the whole march (60).
        m_arriveCountDown = TCoreSystem<CountdownSys>.Instance.Register(arriveTime - currentTime, 1f);

        m_arriveCountDown.TotalTime = arriveTime - startTime;

        Debug.LogWarning("Send Fsm Event");
        WorldTroopFsmEvent evt;
        // Exactly one start event is sent, chosen by State; FSMContext is filled before this
        // point.
        switch (CurrentState)
        {
            case State.OnWayToAttack:
                {
                    evt = (WorldTroopFsmEvent.Default);
                    evt.Event = WorldTroopEvent.StartMarch;
                    SendActorComponentEvent(evt);
                }
                break;
            case State.OnBackFromAttack:
                {
                    evt = (WorldTroopFsmEvent.Default);
                    evt.Event = WorldTroopEvent.StartMarchBack;
                    SendActorComponentEvent(evt);

                }
                break;

            case State.OnWayToMine:
                {
                    evt = (WorldTroopFsmEvent.Default);
                    evt.Event = WorldTroopEvent.StartMarchToMine;
                    SendActorComponentEvent(evt);
                }
                break;
            case State.OnBackFromMine:
                {
                    evt = (WorldTroopFsmEvent.Default);
                    evt.Event = WorldTroopEvent.StartMarchBackFromMine;
                    SendActorComponentEvent(evt);

                }
                break;

        }
    }
    /// <summary>
    /// Acts only while a countdown is live; re-registers it for the full march duration rather than
    /// the remaining time, and does not set TotalTime.
    /// </summary>
    public void RefreshArriveCountDown()
    {
        if (m_arriveCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_arriveCountDown);
            m_arriveCountDown = TCoreSystem<CountdownSys>.Instance.Register(MarchArriveTime - MarchStartTime, 1f);
        }
    }
    /// <summary>
    /// Destroys through the troop factory by serial id; every caller returns right after.
    /// </summary>
    void DestroySelf()
    {
        ActorFactory<WorldTroop>.Instance.DestroyActor(m_SerialID);
    }

    public Vector2 StartPoint
    {
        get
        {
            int startPosX = mActorAttribute.GetIntAttribute(15010);
            int startPosY = mActorAttribute.GetIntAttribute(15011);

            return new Vector2(startPosX, startPosY);
        }
        set
        {
            mActorAttribute.SetIntAttribute(15010, (int)value.x);
            mActorAttribute.SetIntAttribute(15011, (int)value.y);
        }
    }

    public Vector2 TargetPoint
    {
        get
        {

            int targetPosX = mActorAttribute.GetIntAttribute(15012);
            int targetPosY = mActorAttribute.GetIntAttribute(15013);

            return new Vector2(targetPosX, targetPosY);
        }
        set
        {
            mActorAttribute.SetIntAttribute(15012, (int)value.x);
            mActorAttribute.SetIntAttribute(15013, (int)value.y);
        }
    }
    public float Speed
    {
        get
        {
            return mActorAttribute.GetIntAttribute(15008);
        }
    }

    public string Name
    {
        get
        {
            return mActorAttribute.GetStringAttribute(15005);
        }
    }
    public uint MarchStartTime
    {
        get
        {
            int val = mActorAttribute.GetIntAttribute(15016);
            return (uint)val;
        }
    }

    /// <summary>
    /// Derived rather than stored: distance between start and target divided by the speed as
    /// converted by GameUtils.GetTroopSpeedInIsoCoordinate, truncated to whole seconds with a
    /// minimum of 1, then added to the start time. Example: distance 10 at a converted 0.5 per
    /// second gives 20 seconds. Speed 0 logs and returns 0.
    /// </summary>
    public uint MarchArriveTime
    {
        get
        {
            if (this.Speed == 0)
            {
                Debug.LogError("invalid speed");
                return 0;
            }
            var dist = Vector2.Distance(TargetPoint, StartPoint);
            uint useTime = (uint)(dist / GameUtils.GetTroopSpeedInIsoCoordinate(this.Speed));
            if (useTime <= 0)
            {
                useTime = 1;
            }

            return MarchStartTime + useTime;
        }
        
    }


    public int RoleId
    {
        get { return mActorAttribute.GetIntAttribute(15003); }
    }

    #endregion

    #region Recall

    /// <summary>
    /// Restarts the march as a return from where the troop stands: the same time checks as
    /// InitFromAttributes, then the context's start point becomes the current Position instead of
    /// StartPoint, and a Recall event is sent.
    /// </summary>
    private void Recall()
    {
        var startTime = this.MarchStartTime;
        var arriveTime = this.MarchArriveTime;
        var startPos = this.StartPoint;
        var targetPos = this.TargetPoint;

        uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();

        const int timeDiffThreshold = 3;
        if (currentTime < startTime && Mathf.Abs((int)(currentTime - startTime)) > timeDiffThreshold)
        {
            Debug.LogError("worldTroop start time invalid, destroy self!");
            Debug.Log("currTime:" + currentTime + ", startTime:" + startTime);
            DestroySelf();
            return;
        }
        if (arriveTime < currentTime)
        {
            Debug.LogError("worldTroop arrive time invalid, destroy self! ArriveTime:"
                + arriveTime + ", CurrentTime:" + currentTime);
            DestroySelf();
            return;
        }

        FSMContext.startPoint = Position;
        FSMContext.targetPoint = TargetPoint;
        FSMContext.startTime = startTime;
        FSMContext.arriveTime = arriveTime;

        // Recall is reached only from a return State, so this sets isInBackway to true.
        FSMContext.isInBackway = (CurrentState == State.OnBackFromAttack || CurrentState == State.OnBackFromMine);

        WorldTroopFsmEvent evt = (WorldTroopFsmEvent.Default);
        evt.Event = WorldTroopEvent.Recall;
        SendActorComponentEvent(evt);
    }

    #endregion Recall
}


public class WorldTroopCreateParam : ActorCreateParam
{

}

/// <summary>
/// Adds the view and FSM components when an actor is created and removes both when it is destroyed;
/// Create then initializes from attributes and sets the name label.
/// </summary>
[RegisterActoryFactory(typeof(WorldTroopFactory))]
public class WorldTroopFactory : DrivenActorFactory<WorldTroop>
{
    /// <summary>
    /// Serial and prefab id are both the server id; no properties are read here, since the troop
    /// reads its attributes in InitFromAttributes.
    /// </summary>
    protected override ActorCreateParam GetCreateParam(int id, IServerDrivenDataPropsIterator propIterator)
    {
        ActorCreateParam param = new WorldTroopCreateParam();

        param.m_SerialID = id;

        param.m_PrefabID = id;

        return param;
    }

    public override ActorType GetSceneActorType()
    {
        return ActorType.WorldTroop;
    }

    protected override void OnCreateActor(WorldTroop actor, ActorCreateParam param)
    {
        base.OnCreateActor(actor, param);
        actor.AddActorComponent(new WorldTroopViewComponent());
        actor.AddActorComponent(new WorldTroopFsmComponent());
    }

    protected override void OnDestroyActor(WorldTroop actor)
    {
        base.OnDestroyActor(actor);
        actor.RemoveActorComponent<WorldTroopViewComponent>();
        actor.RemoveActorComponent<WorldTroopFsmComponent>();
    }


    /// <summary>
    /// Checks the view component before setting the name and logs when it is missing.
    /// </summary>
    public override SceneActor Create(int id,  IServerDrivenDataPropsIterator propIterator)
    {
        var sceneActor = base.Create(id, propIterator);
        WorldTroop worldTroop = sceneActor as WorldTroop;
        worldTroop.InitFromAttributes();

        if (worldTroop.ViewComponent != null)
        {
            worldTroop.ViewComponent.SetName(worldTroop.Name);
        }
        else
        {
            Debug.LogError("View Component is null");
        }
        return sceneActor;
    }
}


/// <summary>
/// Directional troop view: builds front and back prefab variants from the model name and rotates
/// the model container toward the march direction.
/// </summary>
public class WorldTroopViewComponent : DirectionalActorViewComponent
{
    protected override string GetModelName(int prefabId)
    {
        return "Troop";
    }

    /// <summary>
    /// Paths are built as Prefab/World/Troop/ plus the model name plus _front.prefab or
    /// _back.prefab, so with GetModelName they resolve to Troop_front and Troop_back, parented
    /// under m_modelParentTr.
    /// </summary>
    protected override GameObject CreateFrontModel(string modelName)
    {
        string frontModelPath = "Prefab/World/Troop/" + modelName + "_front.prefab";
        var frontModelGo = GameUtils.InstantiateGameObject(frontModelPath, m_modelParentTr);
        return frontModelGo;

    }


    protected override GameObject CreateBackModel(string modelName)
    {
        string backModelPath = "Prefab/World/Troop/" + modelName + "_back.prefab";
        var backModelGo = GameUtils.InstantiateGameObject(backModelPath, m_modelParentTr);
        return backModelGo;
    }


    protected override string GetModelContainerPath()
    {
        return "container/Model";
    }


    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        TryUpdatePos(true);
    }

    /// <summary>
    /// Picks a cardinal direction for the base class, then rotates the model container so the model
    /// points along the exact vector.
    /// </summary>
    public void SetDirection(Vector2 dir)
    {
        ActorDirection dirEnum = GetDirection(dir);

        base.SetDirection(dirEnum);

        var rotation = GetExtraRotation(dir);

        m_modelParentTr.localRotation = rotation;
    }

    /// <summary>
    /// The dominant axis wins and ties go to the horizontal axis. Example: (1, 1) gives Right, (0,
    /// 2) gives Up and (0, 0) gives Left.
    /// </summary>
    ActorDirection GetDirection(Vector2 vector)
    {
        float absY = Mathf.Abs(vector.y);
        float absX = Mathf.Abs(vector.x);

        if (absY > absX)
        {
            if (vector.y > 0)
            {
                return ActorDirection.Up;
            }
            return ActorDirection.Down;
        }
        if (vector.x > 0)
        {
            return ActorDirection.Right;
        }
        return ActorDirection.Left;

    }
    /// <summary>
    /// Uses the same axis choice as GetDirection to pick that direction's screen-space reference,
    /// (-2, 1) or (2, 1) normalized or their negatives. It maps the iso vector to world space,
    /// drops z, and returns the rotation from the reference to that direction; when they match, the
    /// result is the identity rotation.
    /// </summary>
    Quaternion GetExtraRotation(Vector2 vector)
    {
        Vector2 modelUpDir = (new Vector2(-2, 1)).normalized;
        Vector2 modelDownDir = -modelUpDir;

        Vector2 modelRightDir = (new Vector2(2, 1)).normalized;
        Vector2 modelLeftDir = -modelRightDir;


        Debug.Log("raw vector:" + vector);
        Vector3 targetVector = GameUtils.MapIsoPositionToWorldPosition(new Vector3(vector.x, 0, vector.y));
        targetVector.z = 0;
        Vector3 targetDir = targetVector.normalized;

        Debug.Log("targetDir:" + targetDir);

        float absY = Mathf.Abs(vector.y);
        float absX = Mathf.Abs(vector.x);

        if (absY > absX)
        {
            if (vector.y > 0)
            {
                Debug.Log("modelUpDir:" + modelUpDir);
                return Quaternion.FromToRotation(modelUpDir, targetDir);
            }

            Debug.Log("modelDownDir:" + modelDownDir);
            return Quaternion.FromToRotation(modelDownDir, targetDir);
        }
        if (vector.x > 0)
        {
            Debug.Log("modelRightDir:" + modelRightDir);
            return Quaternion.FromToRotation(modelRightDir, targetDir);
        }

        Debug.Log("modelLeftDir:" + modelLeftDir);
        return Quaternion.FromToRotation(modelLeftDir, targetDir);
    }

    /// <summary>
    /// Scales only the Z Euler angle. eulerAngles reports angles from 0 to 360, so a Z of 350
    /// scaled by 0.5 becomes 175.
    /// </summary>
    Quaternion GetQuaterionWithZScale(Quaternion q, float scale)
    {
        var euler = q.eulerAngles;


        Debug.Log("euler Z:" + euler.z);
        Debug.Log("scaled euler Z:" + euler.z * scale);
        return Quaternion.Euler(euler.x, euler.y, euler.z * scale);
    }

    TextMesh m_textMesh;
    /// <summary>
    /// Caches the label under container/name on first use and writes the text on every call.
    /// </summary>
    public void SetName(string name)
    {
        if (m_textMesh == null)
        {
            var go = GetOwner().gameObject;
            var tr = go.transform.FindChild("container/name");
            m_textMesh = tr.GetComponent<TextMesh>();
        }
        m_textMesh.text = name;
    }
}


/// <summary>
/// Idle, Work and Upgrade are powers of two, so states can be combined as bit flags in an int;
/// Unknown sets no bit.
/// </summary>
public static class ActorStateType
{
    public static readonly int Unknown = 0X0000;
    public static readonly int Idle = 0X0001;
    public static readonly int Work = 0X0002;
    public static readonly int Upgrade = 0X0004;
    public static readonly int Count = 32;
}
public abstract class IStateEvent 
{
	protected IStateEvent() {}

	/// <summary>
	/// Subclasses override this to report their state type; the base reports Unknown.
	/// </summary>
	public virtual int GetStateType ()
	{
        return ActorStateType.Unknown;	
	}
}
/// <summary>
/// Default returns one T created by the nested class's static initializer and shared by every
/// caller, so any change made to it is seen by every other user of Default.
/// </summary>
public abstract class TStateEvent<T>  : IStateEvent where T : class, new ()
{
    protected TStateEvent() { }

    public static T Default
    {
        get { return Singleton.Value; }
    }

    sealed class Singleton
    {
        private Singleton() { }
        /// <summary>
        /// Created once during the nested type's static initialization; readonly keeps the
        /// reference fixed.
        /// </summary>
        internal static readonly T Value = new T();
    }
}
