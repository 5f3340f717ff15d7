using HedgehogTeam.EasyTouch;
using SkyWarProto;
using UnityEngine;

/// <summary>
/// The main land while its scene is loaded: the cameras and the game-mode context, whose state
/// machine goes from Normal to Build or Edit and back on Finish.
/// </summary>
public class MainLandSys : TCoreSystem<MainLandSys>
{
    private StateMachine<GameModeState, GameModeEvent> m_Fsm;
    private BuildingInfoMgr m_InfoMgr;

    public GameModeContext Context { get; private set; }

    public Camera MainCamera { get; private set; }

    public Camera UICamera
    {
        get { return TCoreSystem<UISys>.Instance.UICamera; }
    }

    public void OnEnterGame()
    {
        MainCamera = Camera.main;
        Context = new GameModeContext();

        m_Fsm = new StateMachine<GameModeState, GameModeEvent>();
        m_Fsm.In(GameModeState.Normal)
            .On(GameModeEvent.StartBuild).GoTo(GameModeState.Build)
            .On(GameModeEvent.StartEdit).GoTo(GameModeState.Edit)
            .Attach(new MainLandOpState(Context));
        m_Fsm.In(GameModeState.Build)
            .On(GameModeEvent.Finish).GoTo(GameModeState.Normal)
            .Attach(new MainLandOpState(Context));
        m_Fsm.In(GameModeState.Edit)
            .On(GameModeEvent.Finish).GoTo(GameModeState.Normal)
            .Attach(new MainLandOpState(Context));
        Context.SetStateMachine(m_Fsm);
        m_Fsm.Initialize(GameModeState.Normal);
        m_Fsm.Start();

        TCoreSystem<RoadSys>.Instance.Init();
        m_InfoMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<BuildingInfoMgr>(DrivenDataType.Building);
        foreach (BuildingInfo info in TCoreSystem<BuildingSys>.Instance.GetBuildingInfoList())
            OnAddBuildingInfo(info);
        m_InfoMgr.onAddData += OnAddBuildingInfo;
        m_InfoMgr.onRemoveData += OnRemoveBuildingInfo;
        EasyTouch.On_SimpleTap += OnSimpleTap;
        EventSys events = TCoreSystem<EventSys>.Instance;
        events.AddListener<SelectBuildingEvent>(OnSelectBuilding);
        events.AddListener<PrepareBuildEvent>(OnPrepareBuild);
        events.AddListener<ConfirmBuildEvent>(OnConfirmBuild);
        events.AddListener<CancelBuildEvent>(OnCancelBuild);
        events.AddListener<EditBuildingEvent>(OnEditBuilding);
        events.AddListener<EditAnotherBuildingEvent>(OnEditAnotherBuilding);
        events.AddListener<ConfirmEditEvent>(OnConfirmEdit);
        events.AddListener<CancelEditEvent>(OnCancelEdit);
        events.AddListener<NewDemandCreatedEvent>(OnNewDemandCreated);
        events.AddListener<SelectHeroDemandEvent>(OnSelectHeroDemand);
        foreach (Demand demand in TCoreSystem<DemandSystem>.Instance.GetAllDemands())
            ShowDemandHero(demand);
        // The main interface, the currency bar and the task guide stay up while on the land (the recruit and move windows reopen them the same way).
        TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/major_interface_window", true, UILayer.Background);
        TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/TopBarWindow", true, UILayer.FrontDynamic);
        TCoreSystem<UISys>.Instance.OpenWindow("Task/Task_guide_window", true, UILayer.Dynamic);
        TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/collect_resource_window", true, UILayer.Message);
        // The login announcement shows once, over the main interface, on the first entry after login.
        TCoreSystem<AnnouncementSys>.Instance.TryPopAnnouncement();
    }

    public void OnLeaveGame()
    {
        if (m_Fsm != null)
            m_Fsm.Stop();
        if (m_InfoMgr != null)
        {
            m_InfoMgr.onAddData -= OnAddBuildingInfo;
            m_InfoMgr.onRemoveData -= OnRemoveBuildingInfo;
        }
        EasyTouch.On_SimpleTap -= OnSimpleTap;
        // The buildings go with the scene; entering again lists them anew.
        TCoreSystem<BuildingSys>.Instance.Clean();
        EventSys events = TCoreSystem<EventSys>.Instance;
        events.RemoveListener<SelectBuildingEvent>(OnSelectBuilding);
        events.RemoveListener<PrepareBuildEvent>(OnPrepareBuild);
        events.RemoveListener<ConfirmBuildEvent>(OnConfirmBuild);
        events.RemoveListener<CancelBuildEvent>(OnCancelBuild);
        events.RemoveListener<EditBuildingEvent>(OnEditBuilding);
        events.RemoveListener<EditAnotherBuildingEvent>(OnEditAnotherBuilding);
        events.RemoveListener<ConfirmEditEvent>(OnConfirmEdit);
        events.RemoveListener<CancelEditEvent>(OnCancelEdit);
        events.RemoveListener<NewDemandCreatedEvent>(OnNewDemandCreated);
        events.RemoveListener<SelectHeroDemandEvent>(OnSelectHeroDemand);
        MainCamera = null;
    }

    /// <summary>
    /// A tap on the land: TapSceneEvent first, then the tap handler of the mode (a building is
    /// selected in Normal, the building being placed moves to the tapped cell in Build).
    /// </summary>
    private void OnSimpleTap(Gesture gesture)
    {
        if (gesture.isOverGui)
            return;
        TCoreSystem<EventSys>.Instance.Publish(GameEvents.Get<TapSceneEvent>());
        Context.OverrideTapHandler = m_Fsm.CurrentStateId == GameModeState.Build ? GestureHandler.MainLandBuildModeTapHandler
            : m_Fsm.CurrentStateId == GameModeState.Edit ? GestureHandler.MainLandEditModeTapHandler : null;
        if (Context.TapHandler != null)
            Context.TapHandler.OnTap(gesture);
    }

    private void OnSelectBuilding(SelectBuildingEvent evt)
    {
        if (m_Fsm.CurrentStateId == GameModeState.Normal)
            evt.Building.GetActorComponent<BuildingComponent>().OnSelect(evt.Building);
    }

    /// <summary>
    /// Puts a building on the land at its info's cell and blocks the cells it covers.
    /// </summary>
    private Building CreateBuilding(BuildingInfo info, int serialID)
    {
        BuildingCreateParam param = new BuildingCreateParam();
        param.m_SerialID = serialID;
        param.configId = param.m_BuildingType = param.m_PrefabID = info.Config.ID;
        param.buildingInfo = info;
        param.level = info.Level;
        param.m_Width = info.Config.width;
        param.m_Length = info.Config.length;
        param.m_PosX = info.Position.x;
        param.m_PosY = info.Position.y;
        Building building = ActorFactory<Building>.Instance.CreateActor(param);
        building.Config = info.Config;
        return building;
    }

    private void OnAddBuildingInfo(BuildingInfo info)
    {
        Building building = CreateBuilding(info, info.Id);
        TCoreSystem<MainLandMapMgr>.Instance.SetRegionFlag(info.Position.x, info.Position.y, info.Config.width, info.Config.length, 1);
        BuildingCreateSuccessEvent evt = GameEvents.Get<BuildingCreateSuccessEvent>();
        evt.TheBuilding = building;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    private void OnRemoveBuildingInfo(BuildingInfo info)
    {
        TCoreSystem<MainLandMapMgr>.Instance.SetRegionFlag(info.Position.x, info.Position.y, info.Config.width, info.Config.length, 0);
        ActorFactory<Building>.Instance.DestroyActor(info.Id);
    }

    /// <summary>
    /// Build mode: a temporary building (negative serial, no server identity) stands at the shop
    /// item's initial cell until the player confirms or cancels.
    /// </summary>
    private void OnPrepareBuild(PrepareBuildEvent evt)
    {
        BuildingInfo info = TCoreSystem<BuildingSys>.Instance.CreateBuildingInfo();
        info.Config = evt.Info;
        info.Position = new IntVector2(evt.Info.initPosX, evt.Info.initPosY);
        Context.BuildingObject = new BuildObjectInfo { Actor = CreateBuilding(info, -evt.Info.ID) };
        m_Fsm.Fire(GameModeEvent.StartBuild);
        ((MainLandOpState)m_Fsm.CurrentStateObject).SelectedObject = Context.BuildingObject.Actor;
        TCoreSystem<EventSys>.Instance.Publish(GameEvents.Get<ExitNormalStateEvent>());
        TCoreSystem<UISys>.Instance.OpenWindow(BuildWindow, true, UILayer.Dynamic);
    }

    private const string BuildWindow = "zhuchangjing/build_window";

    /// <summary>
    /// A cell that is taken or off the allowed region is refused here; otherwise the server builds.
    /// </summary>
    private void OnConfirmBuild(ConfirmBuildEvent evt)
    {
        Building building = evt.BuildingObject.Actor;
        if (!TCoreSystem<MainLandMapMgr>.Instance.CanLayDown(building))
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100052));
            return;
        }
        CSMsg req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(CSMsgID.CS_MSGID_BUILDINGBUILD_REQ);
        req.stBody.stBuildingBuildReq.iUidBuilding = building.ConfigID;
        req.stBody.stBuildingBuildReq.iX = building.BuildingViewComponent.m_LogicX;
        req.stBody.stBuildingBuildReq.iY = building.BuildingViewComponent.m_LogicY;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, OnBuildRsp, this);
    }

    private void OnBuildRsp(CSMsgResult result, CSMsg msg)
    {
        OnCancelBuild(null);
        if (result != CSMsgResult.Success || msg.stBody.stBuildingBuildRsp.iIsSuccess == 0)
        {
            Debug.LogError("build refused: " + result);
            return;
        }
        BuildingInfo info = TCoreSystem<BuildingSys>.Instance.CreateBuildingInfo();
        info.InitWithData(msg.stBody.stBuildingBuildRsp.stInfo);
        TCoreSystem<BuildingSys>.Instance.AddBuildingInfo(info);
    }

    private void OnCancelBuild(CancelBuildEvent evt)
    {
        if (Context.BuildingObject == null)
            return;
        ActorFactory<Building>.Instance.DestroyActor(Context.BuildingObject.Actor.m_SerialID);
        Context.BuildingObject = null;
        TCoreSystem<UISys>.Instance.CloseWindow(BuildWindow, WindowFlag.None);
        m_Fsm.Fire(GameModeEvent.Finish);
        TCoreSystem<EventSys>.Instance.Publish(GameEvents.Get<EnterNormalStateEvent>());
    }

    private const string MoveWindow = "zhuchangjing/move_building_window";

    /// <summary>
    /// Edit mode (the building window's move button): the building leaves its cells and follows
    /// the taps until the player confirms or cancels.
    /// </summary>
    private void OnEditBuilding(EditBuildingEvent evt)
    {
        BuildingInfo info = evt.Building.Info;
        Context.EditingObject = new EditingObjectInfo { Building = evt.Building, OriginPosition = info.Position };
        TCoreSystem<MainLandMapMgr>.Instance.SetRegionFlag(info.Position.x, info.Position.y, info.Config.width, info.Config.length, 0);
        m_Fsm.Fire(GameModeEvent.StartEdit);
        ((MainLandOpState)m_Fsm.CurrentStateObject).SelectedObject = evt.Building;
        TCoreSystem<EventSys>.Instance.Publish(GameEvents.Get<ExitNormalStateEvent>());
        TCoreSystem<UISys>.Instance.OpenWindow(MoveWindow, true, UILayer.Dynamic);
    }

    /// <summary>
    /// A tap on another movable building in edit mode: the current building goes back to its origin,
    /// as on cancel, and the tapped one is edited, as from its move button.
    /// </summary>
    private void OnEditAnotherBuilding(EditAnotherBuildingEvent evt)
    {
        OnCancelEdit(null);
        EditBuildingEvent edit = GameEvents.Get<EditBuildingEvent>();
        edit.Building = evt.AnotherBuilding;
        OnEditBuilding(edit);
    }

    /// <summary>
    /// A cell that is taken or off the allowed region is refused here; otherwise the server moves it.
    /// </summary>
    private void OnConfirmEdit(ConfirmEditEvent evt)
    {
        if (!TCoreSystem<MainLandMapMgr>.Instance.CanLayDown(evt.Building))
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100052));
            return;
        }
        CSMsg req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(CSMsgID.CS_MSGID_BUILDINGMOVE_REQ);
        req.stBody.stBuildingMoveReq.iUidBuilding = evt.Building.m_SerialID;
        req.stBody.stBuildingMoveReq.iX = evt.Building.BuildingViewComponent.m_LogicX;
        req.stBody.stBuildingMoveReq.iY = evt.Building.BuildingViewComponent.m_LogicY;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, OnMoveRsp, this);
    }

    private void OnMoveRsp(CSMsgResult result, CSMsg msg)
    {
        EditingObjectInfo editing = Context.EditingObject;
        if (result == CSMsgResult.Success && editing != null && msg.stBody.stBuildingMoveRsp.iUidBuilding == editing.Building.m_SerialID)
        {
            editing.OriginPosition = editing.Building.Info.Position = new IntVector2(msg.stBody.stBuildingMoveRsp.iX, msg.stBody.stBuildingMoveRsp.iY);
        }
        OnCancelEdit(null);
    }

    /// <summary>
    /// Ends edit mode with the building at its origin (its new place once the server moved it).
    /// </summary>
    private void OnCancelEdit(CancelEditEvent evt)
    {
        EditingObjectInfo editing = Context.EditingObject;
        if (editing == null)
            return;
        Context.EditingObject = null;
        BuildingViewComponent view = editing.Building.BuildingViewComponent;
        view.m_LogicX = editing.OriginPosition.x;
        view.m_LogicY = editing.OriginPosition.y;
        TCoreSystem<MainLandMapMgr>.Instance.SetRegionFlag(view.m_LogicX, view.m_LogicY, view.m_Width, view.m_Length, 1);
        TCoreSystem<UISys>.Instance.CloseWindow(MoveWindow, WindowFlag.None);
        m_Fsm.Fire(GameModeEvent.Finish);
        TCoreSystem<EventSys>.Instance.Publish(GameEvents.Get<EnterNormalStateEvent>());
    }

    private const string DemandWindow = "Task/demand_ui_window";

    /// <summary>
    /// A hero with a demand (its serial is the demand's hero uid) walks up the road and shows the
    /// wanted item in a bubble (from the road's entry); a tap on the bubble opens the demand window.
    /// </summary>
    private void ShowDemandHero(Demand demand)
    {
        HeroActorCreateParam param = new HeroActorCreateParam();
        param.HeroId = param.m_PrefabID = param.m_SerialID = demand.Id;
        HeroActor hero = ActorFactory<HeroActor>.Instance.CreateActor(param);
        hero.HeroViewComponent.SetIsoPos(TCoreSystem<RoadSys>.Instance.GetEntryPos());
        hero.WalkToDemandPosition(() => hero.ShowDemand(demand));
    }

    private void OnNewDemandCreated(NewDemandCreatedEvent evt)
    {
        foreach (Demand demand in evt.Demands)
            ShowDemandHero(demand);
    }

    private void OnSelectHeroDemand(SelectHeroDemandEvent evt)
    {
        TCoreSystem<UISys>.Instance.OpenWindow(DemandWindow, true, UILayer.Dynamic, evt.TheDemand);
    }
}
