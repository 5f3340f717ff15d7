/*
 * Drives the world-map scene. While enabled, it streams pooled map tiles around the camera, routes
 * touch gestures to handlers chosen by a state machine, and exchanges city, move, spy, attack and
 * recall messages with the game and world-map servers. Initialize hooks the city-info message,
 * which seeds m_myCityInfo and then starts the world-map server login. Enter builds the tile
 * pools, objects loader, state machine and event subscriptions, then places the camera and tells
 * the server the map was entered. WillExit turns off per-frame work before Exit tears everything
 * down, so the dictionaries Exit nulls are no longer read by LateUpdate.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using GenericPool;
using SkyWarProto;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HedgehogTeam.EasyTouch;
using Gesture = HedgehogTeam.EasyTouch.Gesture;

[RegisterSystem(typeof(WorldSys))]
public partial class WorldSys : TCoreSystem<WorldSys>,
    IInitializeable,
    ILateUpdateable,
    IMapObjectsLoaderDelegate
{
    private bool m_isConnected;
    /// <summary>
    /// Gates LateUpdate, CameraMoveTo and PollViewport. Enter sets it true after its setup, and
    /// WillExit sets it false.
    /// </summary>
    private bool m_isSysEnabled;
    /// <summary>
    /// Tiles currently placed on the map, keyed by tile coordinate. RenderMap keeps it in step with
    /// m_currVisibleTileRect. Enter creates it and Exit sets it to null.
    /// </summary>
    private Dictionary<IntVector2, MapTile> m_visibleMapTiles;
    /// <summary>
    /// Created or reset by InitMyCityInfo and holds the player's city id, world position, and
    /// shield and move-city countdowns. Enter, NotifyEnterMap, NotifySpy, CameraMoveToHome and
    /// IsCoordinateInView all read it without a null check.
    /// </summary>
    private CityInfo m_myCityInfo;
    /// <summary>
    /// True only when the connection flag and the city info are both present; city info alone is
    /// not enough.
    /// </summary>
    public bool IsReady
    {
        get
        {
            if (m_isConnected && m_myCityInfo != null)
            {
                return true;
            }
            return false;
        }
    }

    public CityInfo MyCityInfo
    {
        get
        {
            return m_myCityInfo;
        }
    }

    /// <summary>
    /// Seeded from the city-info message and increased by one on each city-moved notification.
    /// RequestCityInfo does not touch it.
    /// </summary>
    public int CityMoveCount { get; private set; }


    /// <summary>
    /// Re-renders only when the camera has moved. A squared distance above 0.1 means more than
    /// about 0.316 world units, so small jitter does not trigger a tile diff every frame.
    /// </summary>
    public void LateUpdate()
    {
        if (!m_isSysEnabled)
        {
            return;
        }

        Camera cam = Camera.main;
        Vector3 camPos = cam.transform.position;
        if ((camPos - m_camPreviousPos).sqrMagnitude > 0.1f)
        {
            // Stored before UpdateMap so that the next frame measures movement from this render
            // point, not from the previous frame.
            m_camPreviousPos = camPos;
            UpdateMap(camPos);
        }
    }

    /// <summary>
    /// Enter resets this to zero. The first frame after entering therefore renders unless the
    /// camera starts within about 0.316 units of the origin.
    /// </summary>
    private Vector3 m_camPreviousPos = Vector3.zero;
    /// <summary>
    /// Tile rectangle last rendered; RenderMap diffs it against the new one. Enter resets it to
    /// Zero.
    /// </summary>
    private IntRect m_currVisibleTileRect = IntRect.Zero;

    /// <summary>
    /// Projects the viewport to an iso rectangle and widens it to whole tiles. It then renders the
    /// difference against the previous rectangle, and records the new one only afterwards, because
    /// RenderMap needs both.
    /// </summary>
    private void UpdateMap(Vector3 camPos)
    {
        m_currIsoViewportRect = GetIsoViewportRect(camPos);

        IntRect worldCoordVisibleTileRect = GetVisibleTileRect(m_currIsoViewportRect, MapTile.TILE_SIZE);
        RenderMap(m_currVisibleTileRect, worldCoordVisibleTileRect);
        m_currVisibleTileRect = worldCoordVisibleTileRect;
    }

    /// <summary>
    /// Last iso-space viewport rectangle computed by UpdateMap.
    /// </summary>
    private Rect m_currIsoViewportRect;

    /// <summary>
    /// Projects the four viewport corners onto the iso ground plane and builds an axis-aligned
    /// rectangle in iso x/z. Its x starts at the left-bottom corner and spans to the right-top
    /// corner's x. Its y starts at the right-bottom corner's z and spans to the left-top corner's
    /// z, so the rectangle's y axis carries iso z.
    /// </summary>
    private Rect GetIsoViewportRect(Vector3 camPos)
    {
        Vector3 isoLB = ViewportToIsoPosition(Vector2.zero);
        Vector3 isoRB = ViewportToIsoPosition(new Vector2(1f, 0f));
        Vector3 isoLT = ViewportToIsoPosition(new Vector2(0f, 1f));
        Vector3 isoRT = ViewportToIsoPosition(Vector2.one);
        Rect rect = new Rect(isoLB.x, isoRB.z, isoRT.x - isoLB.x, isoLT.z - isoRB.z);
        return rect;
    }

    /// <summary>
    /// Converts a normalized viewport point (0 to 1 on each axis) to screen pixels, then to an iso
    /// position at height 0.
    /// </summary>
    private Vector3 ViewportToIsoPosition(Vector2 viewportPos)
    {
        Vector3 screenPos = Camera.main.ViewportToScreenPoint(viewportPos);
        return GameUtils.ScreenPositionToIsoPosition(screenPos, 0);
    }

    /// <summary>
    /// Converts an iso rectangle to tile indices. It pads half a tile on every side, then floors
    /// the low edges and ceils the high ones. Example with a tile size of 1: xMin 3.2 and xMax 10.4
    /// give left floor(2.7)=2 and right ceil(10.9)=11, so the rectangle starts at 2 with width 9.
    /// </summary>
    private IntRect GetVisibleTileRect(Rect isoRect, Vector2 tileSize)
    {
        int left = Mathf.FloorToInt(isoRect.xMin / tileSize.x - 0.5f);
        int bottom = Mathf.FloorToInt(isoRect.yMin / tileSize.y - 0.5f);
        int right = Mathf.CeilToInt(isoRect.xMax / tileSize.x + 0.5f);
        int top = Mathf.CeilToInt(isoRect.yMax / tileSize.y + 0.5f);
        IntRect tileRect = new IntRect(left, bottom, right - left, top - bottom);
        return tileRect;
    }

    /// <summary>
    /// False until the first RenderMap after Enter, and reset by Exit. It chooses between the full
    /// fill and the incremental diff.
    /// </summary>
    private bool m_hasBeginRenderMap;

    /// <summary>
    /// On the first call, every tile of the new rectangle is taken from a pool and recorded. After
    /// that only the edges change. Tiles in the old rectangle that lie outside its overlap with the
    /// new one are recycled, then tiles in the new rectangle outside the overlap are fetched. For
    /// example, shifting the view by one column recycles one column and fetches one.
    /// </summary>
    private void RenderMap(IntRect originVisibleRect, IntRect newVisibleRect)
    {
        if (!m_hasBeginRenderMap)
        {
            m_hasBeginRenderMap = true;
            Debug.Log("RenderMap FirstTime");
            newVisibleRect.Iterate((x, y) =>
            {
                IntVector2 tilePos = new IntVector2(x, y);
                MapTile tile = ReuseTile(tilePos);
                m_visibleMapTiles.Add(tilePos, tile);
            });
        }
        else
        {
            // When hasIntersected is false the rectangles share no tile. The intersection
            // rectangle is then ignored and every old tile is recycled and every new tile fetched.
            bool hasIntersected = false;
            IntRect intersectRect = IntRect.Intersect(originVisibleRect, newVisibleRect, out hasIntersected);
            originVisibleRect.Iterate((x, y) =>
            {
                IntVector2 tilePos = new IntVector2(x, y);
                if (!hasIntersected || !intersectRect.Contains(tilePos))
                {
                    MapTile tile = null;
                    // A missing entry means the dictionary and the old rectangle disagree; the
                    // position is logged and skipped.
                    m_visibleMapTiles.TryGetValue(tilePos, out tile);
                    if (tile != null)
                    {
                        RecycleTile(tile);
                        m_visibleMapTiles.Remove(tilePos);
                    }
                    else
                    {
                        Debug.LogError("tile is null!");
                    }
                }
            });

            newVisibleRect.Iterate((x, y) =>
            {
                IntVector2 tilePos = new IntVector2(x, y);
                if (!hasIntersected || !intersectRect.Contains(tilePos))
                {
                    MapTile tile = ReuseTile(tilePos);
                    // A position already in the dictionary is logged and its entry is not
                    // overwritten.
                    if (m_visibleMapTiles.ContainsKey(tilePos))
                    {
                        Debug.LogError("pos exist in visible dict");
                    }
                    else
                    {
                        m_visibleMapTiles.Add(tilePos, tile);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Tile prefab per tile id, filled by LoadTilePrefabToDict. CreateMapTile indexes it directly.
    /// </summary>
    private Dictionary<int, GameObject> m_mapTilePrefabDict;
    /// <summary>
    /// root transform for recycled map tiles
    /// </summary>
    private Dictionary<int, Transform> m_tileRecycleRootDict;
    /// <summary>
    /// map from tile id to tile pool
    /// </summary>
    private Dictionary<int, GenericPool.ObjectPool<MapTile>> m_tilePoolDict;

    /// <summary>
    /// Returns a tile to the pool matching its ID. The inactive tile is parented under a per-id
    /// holder, created on first use beneath the pool root, which keeps it out of the visible map
    /// hierarchy. A tile whose id has no pool is only logged and stays where it is.
    /// </summary>
    private void RecycleTile(MapTile tile)
    {
        int tileId = tile.ID;
        ObjectPool<MapTile> pool;
        if (m_tilePoolDict.TryGetValue(tileId, out pool))
        {
            Transform recycleRootTransform;
            if (!m_tileRecycleRootDict.TryGetValue(tileId, out recycleRootTransform))
            {
                recycleRootTransform = new GameObject("Tile_" + tileId).transform;
                recycleRootTransform.SetParent(m_mapTilePoolRoot);
                m_tileRecycleRootDict[tileId] = recycleRootTransform;
            }

            tile.gameObject.transform.SetParent(recycleRootTransform);
            tile.gameObject.SetActive(false);
            pool.Return(tile);
        }
        else
        {
            Debug.LogError("cannot get a pool with tile id:" + tileId);
        }
    }

    /// <summary>
    /// Gets a tile from the pool for the fixed id 1, the only id LoadTilePrefabToDict registers.
    /// The pool is created lazily with CreateMapTile as its factory. The tile is moved under the
    /// map root, given its coordinate and activated; RecycleTile undoes each of these steps.
    /// </summary>
    private MapTile ReuseTile(IntVector2 tilePos)
    {
        int tileId = 1;
        ObjectPool<MapTile> pool;
        if (!m_tilePoolDict.TryGetValue(tileId, out pool))
        {
            pool = new ObjectPool<MapTile>(() => CreateMapTile(tileId));
            // The pool is told to retain up to 50 returned tiles.
            pool.MaxObjectsToRetain = 50;
            m_tilePoolDict[tileId] = pool;
        }
        MapTile tile = pool.Get();
        tile.gameObject.transform.SetParent(m_mapRoot);
        tile.TilePosition = tilePos;
        tile.gameObject.SetActive(true);
        return tile;
    }

    /// <summary>
    /// Instantiates the prefab registered for the id and stamps the id on the MapTile so
    /// RecycleTile can find its pool. An id absent from the prefab dictionary makes the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    private MapTile CreateMapTile(int tileId)
    {
        GameObject tilePrefab = m_mapTilePrefabDict[tileId];
        GameObject go = GameUtils.InstantiateGameObject(tilePrefab);
        MapTile newTile = go.GetComponent<MapTile>();
        newTile.ID = tileId;
        return newTile;
    }

    /// <summary>
    /// Sets up only what lives outside a scene entry. It finds the World scene controller and
    /// subscribes to the city-info message on the game-server connection and to shield-change
    /// events. UnInitialize removes the same two subscriptions.
    /// </summary>
    public void Initialize()
    {
        m_sceneController = TCoreSystem<SceneMgr>.Instance.GetSceneController("World") as WorldSceneController;
        if (m_sceneController == null)
        {
            Debug.LogError("worldSceneController is null");
        }

        // Server_OnReceiveMyCityInfo fills m_myCityInfo and starts the world-map login.
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(452, Server_OnReceiveMyCityInfo, NetConnectionType.GameServer);

        TCoreSystem<EventSys>.Instance.AddListener<WorldCityShieldChangedEvent>(OnWorldCityShieldChangedEvent);

    }

    public void UnInitialize()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(452, Server_OnReceiveMyCityInfo, NetConnectionType.GameServer);
        TCoreSystem<EventSys>.Instance.RemoveListener<WorldCityShieldChangedEvent>(OnWorldCityShieldChangedEvent);
    }

    /// <summary>
    /// Rebuilds the shield countdown from the event's start and duration, then publishes
    /// MyCityShieldRefreshedEvent so listeners see the new countdown. m_myCityInfo must already
    /// exist.
    /// </summary>
    private void OnWorldCityShieldChangedEvent(WorldCityShieldChangedEvent evt)
    {
        RefreshMyCityShieldCountDown(evt.ShieldStartTime, evt.ShieldDurationTime);
        var e = GameEvents.Get<MyCityShieldRefreshedEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    /// <summary>
    /// Registers the manager under the id only when none is registered, so repeated Enter calls do
    /// not register twice. WillExit unregisters the same three ids.
    /// </summary>
    private void RegisterWorldEntityMgrIfNotRegistered(int mgrid, IDrivenDataMgr mgr)
    {
        DrivenDataSystem commonDataSys = TCoreSystem<DrivenDataSystem>.Instance;
        if (!commonDataSys.IsMgrExist(mgrid))
        {
            commonDataSys.RegisterDataMgr(mgrid, mgr);
        }
    }

    private void UnRegisterWorldEntityMgr(int mgrid)
    {
        var dataSys = TCoreSystem<DrivenDataSystem>.Instance;
        dataSys.UnRegisterDataMgr(mgrid);
    }

    /// <summary>
    /// One-shot override for where the camera goes on the next Enter; Enter clears it after use.
    /// </summary>
    private IWorldPositionProvider m_entryPositionProvider;
    public void SetEntryPositionProvider(IWorldPositionProvider p)
    {
        m_entryPositionProvider = p;
    }

    /// <summary>
    /// The order of steps matters here. The prefab dictionary is filled before any pool exists so
    /// that CreateMapTile can find prefabs. The context and state machine are built before gesture
    /// events are registered, because every gesture handler reads them. m_isSysEnabled is set
    /// before the camera move, because CameraMoveTo does nothing while it is false.
    /// </summary>
    public void Enter()
    {

        //init some ordinary objects
        RegisterWorldEntityMgrIfNotRegistered(14, ActorFactory<WorldBuilding>.Instance as WorldBuildingFactory);
        RegisterWorldEntityMgrIfNotRegistered(15, ActorFactory<WorldTroop>.Instance as WorldTroopFactory);
        RegisterWorldEntityMgrIfNotRegistered(18, ActorFactory<WorldMine>.Instance as WorldMineFactory);

        m_mapTilePrefabDict = new Dictionary<int, GameObject>();
        LoadTilePrefabToDict();

        m_tilePoolDict = new Dictionary<int, ObjectPool<MapTile>>();
        m_mapTilePoolRoot = new GameObject("Map Tile Pool Root").transform;
        m_tileRecycleRootDict = new Dictionary<int, Transform>();
        m_mapRoot = new GameObject("WorldMap").transform;
        m_visibleMapTiles = new Dictionary<IntVector2, MapTile>();

        // The loader reports back through this class's IMapObjectsLoaderDelegate methods.
        m_objectsLoader = new MapObjectsLoader();
        m_objectsLoader.LoadDelegate = this;
        m_objectsLoader.Init();


        //init fsm
        InitializeFsmAndContext();


        //reg gesture events
        RegisterGestureEvent();
        RegisterNetworkHandler();
        RegisterGameEvents();


        m_isSysEnabled = true;
        // Resetting the tile rectangle and the previous camera position makes the next LateUpdate
        // detect movement and render from scratch.
        m_currVisibleTileRect = IntRect.Zero;
        m_camPreviousPos = Vector3.zero;

        // The camera goes to the entry provider's position if one was set, and otherwise to the
        // player's city.
        if (m_entryPositionProvider != null)
        {
            Vector2 pos = m_entryPositionProvider.GetCurrentWorldPosition();
            CameraMoveTo(pos);
            m_entryPositionProvider = null;
        }
        else if (m_myCityInfo != null)
        {
            CameraMoveToHome();
        }
        else
        {
            Debug.LogError("CityInfo is null!");
        }


        TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/major_interface_window", true, UILayer.Background);
        TCoreSystem<UISys>.Instance.OpenWindow("world/home_indicate_ui_window", UILayer.Dynamic);
        TCoreSystem<UISys>.Instance.OpenWindow("world/trackTroop_window", UILayer.Dynamic);

        // NotifyEnterMap reads MyCityInfo.WorldPosition to tell the server where the player
        // entered.
        NotifyEnterMap();
        TCoreSystem<AudioSystem>.Instance.PlayBGM(AudioConstant.BGM_WORLD);
    }

    /// <summary>
    /// Values written to iBEnter of the shared enter/exit message.
    /// </summary>
    enum EnterType
    {
        Exit = 0,
        Enter = 1,
    }

    /// <summary>
    /// Sends the enter flag together with the city position on the world-map connection.
    /// NotifyCameraMovedTo builds the same message with an arbitrary point.
    /// </summary>
    private void NotifyEnterMap()
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(465);
        CSEnterBigMapNC2S body = msg.stBody.stEnterBigMapNC2S;
        body.iBEnter = (int)EnterType.Enter;
        BMPoint pos = new BMPoint();
        pos.ix = MyCityInfo.WorldPosition.x;
        pos.iy = MyCityInfo.WorldPosition.y;
        body.stPoint = pos;
        TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.WorldMapServer);
    }

    /// <summary>
    /// Same message as NotifyEnterMap, but with the exit flag and no point.
    /// </summary>
    private void NotifyExitMap()
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(465);
        CSEnterBigMapNC2S body = msg.stBody.stEnterBigMapNC2S;
        body.iBEnter = (int)EnterType.Exit;
        TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.WorldMapServer);
    }

    /// <summary>
    /// Maps an iso (x, y) ground position to screen space, using y as iso z. It keeps the camera's
    /// own z so depth is unchanged, then publishes CameraMovedEvent. Tile rendering follows on the
    /// next LateUpdate, which sees the position change.
    /// </summary>
    public void CameraMoveTo(Vector2 isoPos)
    {
        if (m_isSysEnabled)
        {
            Debug.Log("Locate To:" + isoPos);
            Camera cam = Camera.main;
            Vector3 originPos = cam.transform.position;
            Vector3 pos = Isometric.IsoToScreen(new Vector3(isoPos.x, 0, isoPos.y));
            pos.z = originPos.z;
            cam.transform.position = pos;

            // OnCameraMovedEvent responds by passing the new viewport centre to the objects
            // loader.
            CameraMovedEvent evt = GameEvents.Get<CameraMovedEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evt);
        }
    }

    /// <summary>
    /// Centres the camera on the player's city and marks it with the selection arrow. m_myCityInfo
    /// must be set.
    /// </summary>
    public void CameraMoveToHome()
    {
        IntVector2 coord = m_myCityInfo.WorldPosition;
        Vector2 isoPos = new Vector2(coord.x, coord.y);
        CameraMoveTo(isoPos);
        ShowSelectedArrowAtPos(isoPos);
    }

    /// <summary>
    /// Inverse of CameraMoveTo: converts the camera's screen x/y back to iso and returns (iso x,
    /// iso z).
    /// </summary>
    public Vector2 GetMainCameraIsoPosition()
    {
        Camera cam = Camera.main;
        var t = cam.transform;
        Vector3 pos = t.position;
        Vector3 isoPos = Isometric.ScreenToIso(new Vector3(pos.x, pos.y));
        return new Vector2(isoPos.x, isoPos.z);
    }

    /// <summary>
    /// Every listener added here is removed in UnRegisterGameEvents, which Exit calls.
    /// </summary>
    private void RegisterGameEvents()
    {
        TCoreSystem<EventSys>.Instance.AddListener<CameraMovedEvent>(OnCameraMovedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<CameraStartMoveEvent>(OnCameraStartMoveEvent);
        TCoreSystem<EventSys>.Instance.AddListener<SelectEmptyPlaceEvent>(OnSelectEmptyPlaceEvent);
        TCoreSystem<EventSys>.Instance.AddListener<SelectWorldBuildingEvent>(OnSelectWorldBuildingEvent);
        TCoreSystem<EventSys>.Instance.AddListener<SelectWorldTroopEvent>(OnSelectWorldTroopEvent);
        TCoreSystem<EventSys>.Instance.AddListener<SelectWorldMineEvent>(OnSelectWorldMineEvent);

    }

    private void UnRegisterGameEvents()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<CameraMovedEvent>(OnCameraMovedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<CameraStartMoveEvent>(OnCameraStartMoveEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<SelectEmptyPlaceEvent>(OnSelectEmptyPlaceEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<SelectWorldBuildingEvent>(OnSelectWorldBuildingEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<SelectWorldTroopEvent>(OnSelectWorldTroopEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<SelectWorldMineEvent>(OnSelectWorldMineEvent);
    }

    private void OnCameraStartMoveEvent(CameraStartMoveEvent evt)
    {
        HideSelectedArrow();
    }

    /// <summary>
    /// The loader streams around the viewport centre projected to iso, not around the raw camera
    /// position.
    /// </summary>
    private void OnCameraMovedEvent(CameraMovedEvent evt)
    {
        Vector3 pos = ViewportToIsoPosition(new Vector2(0.5f, 0.5f));
        m_objectsLoader.UpdateCamPosition(pos);
    }

    private void NotifyCameraMovedTo(int x, int y)
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(465);
        CSEnterBigMapNC2S body = msg.stBody.stEnterBigMapNC2S;
        body.iBEnter = (int)EnterType.Enter;
        BMPoint pos = new BMPoint();
        pos.ix = x;
        pos.iy = y;
        body.stPoint = pos;
        TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.WorldMapServer);
    }

    /// <summary>
    /// Every three seconds, re-sends the viewport centre to the loader with the second argument set
    /// to true. Once m_isSysEnabled is false it leaves the loop and the coroutine ends.
    /// </summary>
    IEnumerator PollViewport()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            if (m_isSysEnabled)
            {
                Vector3 isoPos = ViewportToIsoPosition(new Vector2(0.5f, 0.5f));
                m_objectsLoader.UpdateCamPosition(isoPos, true);
            }
            else
            {
                break;
            }
        }
    }

    private void OnSelectWorldBuildingEvent(SelectWorldBuildingEvent evt)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("world/city_ui_window", true, UILayer.Dynamic, evt.TheBuilding);
    }

    private void OnSelectWorldTroopEvent(SelectWorldTroopEvent evt)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("world/team_ui_window", true, UILayer.Dynamic, evt.TheTroop);
    }

    /// <summary>
    /// Mines owned by the player open the collect window; any other mine opens the mine information
    /// window.
    /// </summary>
    private void OnSelectWorldMineEvent(SelectWorldMineEvent evt)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        WorldMine mine = evt.TheMine;
        if (mine.IsOwnToMe())
        {
            TCoreSystem<UISys>.Instance.OpenWindow("world/mine_collect_ui_window", true, UILayer.Dynamic, evt.TheMine);
        }
        else
        {
            TCoreSystem<UISys>.Instance.OpenWindow("world/mine_ui_window", true, UILayer.Dynamic, evt.TheMine);
        }
    }

    /// <summary>
    /// A tap on an empty place opens the city move window with the tapped coordinate and the
    /// player's city info.
    /// </summary>
    private void OnSelectEmptyPlaceEvent(SelectEmptyPlaceEvent evt)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        HandleMoveCityWindow.OpenParams p = new HandleMoveCityWindow.OpenParams();
        p.Coordinates = evt.Coordinate;
        p.myCityInfo = this.MyCityInfo;
        TCoreSystem<UISys>.Instance.OpenWindow("world/qianyi_ui_window", true, UILayer.Dynamic, p);
    }

    /// <summary>
    /// Instantiates the cursor prefab on first use and reuses it afterwards. The tile coordinate
    /// becomes the iso position (x, 0, y).
    /// </summary>
    public void ShowCursor(IntVector2 coord)
    {
        if (m_cursor == null)
        {
            GameObject cursorGameObject = GameUtils.InstantiateGameObject("Prefab/World/world_cursor.prefab", null);
            m_cursor = cursorGameObject.GetComponent<IsoTransform>();
        }
        m_cursor.gameObject.SetActive(true);
        m_cursor.Position = new Vector3(coord.x, 0, coord.y);
    }

    public void HideCursor()
    {
        if (m_cursor != null)
        {
            m_cursor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same lazy creation as the cursor. WillExit drops the reference, so the next call after
    /// re-entry instantiates a new arrow.
    /// </summary>
    public void ShowSelectedArrowAtPos(Vector2 pos)
    {
        if (m_selectedArrow == null)
        {
            GameObject gameObject = GameUtils.InstantiateGameObject("Prefab/World/world_select.prefab", null);
            m_selectedArrow = gameObject.GetComponent<IsoTransform>();
        }
        m_selectedArrow.gameObject.SetActive(true);
        m_selectedArrow.Position = new Vector3(pos.x, 0, pos.y);
    }

    /// <summary>
    /// Places the selection arrow at the entity's Position.
    /// </summary>
    public void ShowEntitySelectedArrow(WorldEntity entity)
    {
        ShowSelectedArrowAtPos(entity.Position);
    }

    public void HideSelectedArrow()
    {
        if (m_selectedArrow != null)
        {
            m_selectedArrow.gameObject.SetActive(false);
        }
    }

    private IsoTransform m_cursor;
    private IsoTransform m_selectedArrow;

    /// <summary>
    /// Creates the shared context handed to states and starts the state machine in Normal; only the
    /// Normal state is attached here. The gesture handlers cast CurrentStateObject to WorldOpState,
    /// so any attached state must be one.
    /// </summary>
    private void InitializeFsmAndContext()
    {
        _context = new WorldGameContext();

        _fsm = new StateMachine<WorldOpStateEnum, WorldOpEventEnum>();
        _fsm.In(WorldOpStateEnum.Normal).Attach(new WorldNormalOpState(_context));
        _fsm.Initialize(WorldOpStateEnum.Normal);
        _fsm.Start();
        _fsm.Execute();
    }

    /// <summary>
    /// Both handlers listen on the world-map connection. UnRegisterNetworkHandler removes them in
    /// Exit.
    /// </summary>
    private void RegisterNetworkHandler()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(454, Server_OnCityMoved, NetConnectionType.WorldMapServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(458, Server_OnSpyFinished, NetConnectionType.WorldMapServer);
    }

    private void UnRegisterNetworkHandler()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(454, Server_OnCityMoved, NetConnectionType.WorldMapServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(458, Server_OnSpyFinished, NetConnectionType.WorldMapServer);
    }

    public enum WorldOpStateEnum
    {
        Normal,
        Guide
    }

    private StateMachine<WorldOpStateEnum, WorldOpEventEnum> _fsm;

    private WorldGameContext _context;

    private WorldSceneController m_sceneController;


    /// <summary>
    /// Copies the move count and rebuilds m_myCityInfo from the message. It then schedules the
    /// world-map login one frame later through TimerSys instead of logging in from inside the
    /// message handler.
    /// </summary>
    private void Server_OnReceiveMyCityInfo(CSMsgResult result, CSMsg msg)
    {
        CSBMGetCityInfoRsp rspBody = msg.stBody.stBMGetCityInfoRsp;
        BMCityBase cityBase = rspBody.stCityBase;
        BMPoint point = cityBase.stPos;
        int cityId = cityBase.iUidCity;

        CityMoveCount = cityBase.iMoveCityCount;
        InitMyCityInfo(cityId, point, cityBase.uiABStartTime, cityBase.uiABTime, cityBase.uiTimeLastMoveCity);
        TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(delegate ()
        {
            StartLoginMapServer();
        }, 1);
    }

    /// <summary>
    /// Logs in to the world-map server at the game server's IP on the next port up, using the game
    /// UID and login token. The three result callbacks are added again on every call.
    /// </summary>
    private void StartLoginMapServer()
    {
        WorldMapLoginMgr mgr = TCoreSystem<WorldMapLoginMgr>.Instance;
        mgr.OnLoginSuccess += _OnLoginSucc;
        mgr.OnLoginTimeOut += _OnLoginTimeOut;
        mgr.OnLoginError += _OnLoginError;
        mgr.Login(TCoreSystem<GameDataMgr>.Instance.UID, TCoreSystem<LoginMgr>.Instance.GetServerIp(), TCoreSystem<LoginMgr>.Instance.GetServerPort() + 1, TCoreSystem<LoginMgr>.Instance.GetLoginToken());
    }

    public bool IsLoginSuccessed
    {
        get
        {
            return TCoreSystem<WorldMapLoginMgr>.Instance.IsLogin;
        }
    }

    private void _OnLoginTimeOut()
    {
        Debug.LogError("login world map timeout");
        TCoreSystem<UISys>.Instance.ShowTip("login world map timeout");
    }

    private void _OnLoginError(string error)
    {
        Debug.LogError("login world map error");
        TCoreSystem<UISys>.Instance.ShowTip(error);
    }

    /// <summary>
    /// After a successful login, starts connection monitoring for the world-map server and
    /// initialises tracked-troop data.
    /// </summary>
    private void _OnLoginSucc()
    {
        TCoreSystem<NetworkMonitor>.Instance.StartMonitor(NetConnectionType.WorldMapServer);
        TCoreSystem<TroopSys>.Instance.InitTrackTroopData();
        Debug.Log("登录成功");
    }

    /// <summary>
    /// Reuses the existing CityInfo after Reset, or creates one, then fills in the id, position and
    /// both countdowns. Remaining move time is last move time plus interval minus now. It is
    /// computed as long so that a past deadline goes negative instead of wrapping as uint would.
    /// Example: last move 1000, interval 600 and now 1300 leave 300; with now 1700 the result is
    /// -100 and the countdown is null.
    /// </summary>
    public void InitMyCityInfo(int cityId, BMPoint point, uint protectStartTime, uint protectDurationTime, uint lastTimeMoveCity)
    {
        if (m_myCityInfo != null)
        {
            m_myCityInfo.Reset();
        }
        else
        {
            m_myCityInfo = new CityInfo();
        }
        m_myCityInfo.Id = cityId;
        m_myCityInfo.WorldPosition = new IntVector2(point.ix, point.iy);

        RefreshMyCityShieldCountDown(protectStartTime, protectDurationTime);

        //move city count down
        uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        uint moveCityInterval = GetMoveCtiyTime();
        long durationLeft = (long)lastTimeMoveCity + moveCityInterval - currentTime;
        if (durationLeft < 0)
        {
            m_myCityInfo.MoveCityCountDown = null;
        }
        else
        {
            m_myCityInfo.MoveCityCountDown = TCoreSystem<CountdownSys>.Instance.Register(
                (int)durationLeft,
                1,
                null);
            m_myCityInfo.MoveCityCountDown.TotalTime = moveCityInterval;
        }
    }

    /// <summary>
    /// Applies the same remaining-time rule to the shield: start plus duration minus now, with a
    /// negative result clearing the countdown. The countdown is registered with only the remainder,
    /// while TotalTime keeps the full duration.
    /// </summary>
    private void RefreshMyCityShieldCountDown(uint protectStartTime, uint protectDurationTime)
    {
        uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        long durationLeft = (long)protectStartTime + protectDurationTime - currentTime;
        if (durationLeft < 0)
        {
            m_myCityInfo.ProtectionCoverCountDown = null;
        }
        else
        {
            m_myCityInfo.ProtectionCoverCountDown = TCoreSystem<CountdownSys>.Instance.Register(
                (int)durationLeft,
                1,
                null);
            m_myCityInfo.ProtectionCoverCountDown.TotalTime = protectDurationTime;
        }
    }

    /// <summary>
    /// Move-city interval read from constant data. Both move countdown calculations use it as the
    /// cooldown length.
    /// </summary>
    public uint GetMoveCtiyTime()
    {
        return (uint)ConstantData.GetValue(10708);
    }

    /// <summary>
    /// Applies a city move confirmed by the server. It updates the stored position, restarts the
    /// move cooldown from the server's last-move time and increments CityMoveCount. If the city
    /// actor exists it plays the teleport effect, and finally it publishes MyCityMovedEvent. The
    /// event is published at once, before the delayed effect steps run.
    /// </summary>
    private void Server_OnCityMoved(CSMsgResult result, CSMsg msg)
    {
        CSBMMoveCityNS2C body = msg.stBody.stBMMoveCityNS2C;
        BMPoint newPos = body.stPoint;
        m_myCityInfo.WorldPosition = new IntVector2(newPos.ix, newPos.iy);
        // A countdown still present at this point is logged as an error and unregistered before
        // the new one is registered.
        if (m_myCityInfo.MoveCityCountDown != null)
        {
            Debug.LogError("move city countdown in bad state");
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_myCityInfo.MoveCityCountDown);
        }
        uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        uint moveCityInterval = GetMoveCtiyTime();
        long durationLeft = (long)body.uiTimeLastMoveCity + moveCityInterval - currentTime;
        if (durationLeft < 0)
        {
            m_myCityInfo.MoveCityCountDown = null;
        }
        else
        {
            m_myCityInfo.MoveCityCountDown = TCoreSystem<CountdownSys>.Instance.Register(
                (int)durationLeft,
                1,
                null);
            m_myCityInfo.MoveCityCountDown.TotalTime = moveCityInterval;
        }

        CityMoveCount++;

        //show effect
        WorldBuilding city = TCoreSystem<ActorManager>.Instance.GetActorByID<WorldBuilding>(m_myCityInfo.Id);
        if (city != null)
        {
            // The vanish effect is spawned under the city's container child, then reparented to
            // the UI root. Hiding the city object therefore does not deactivate it.
            GameObject chuansongPrefab = GameUtils.InstantiateGameObject("UI/FX/pfb/fx_city_chuansong_xiaoshi.prefab",city.gameObject.transform.Find("container"));
            chuansongPrefab.transform.SetParent(TCoreSystem<UISys>.Instance.UIRoot.transform);

            // After a delay of 1, the city is hidden, its view is moved to the new coordinate and
            // the appear effect is spawned; after another delay of 1 the city is shown again. Both
            // timer ids are kept so Exit can remove any step still pending.
            cityDisappearSeq =  TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() => {
                city.gameObject.SetActive(false);
                city.ViewComponent.IsoPosition = new UnityEngine.Vector2(newPos.ix, newPos.iy);

                chuansongPrefab = GameUtils.InstantiateGameObject("UI/FX/pfb/fx_city_chuansong_chuxian.prefab", city.gameObject.transform.Find("container"));
                chuansongPrefab.transform.SetParent(TCoreSystem<UISys>.Instance.UIRoot.transform);
                cityAppearSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
                {
                    city.gameObject.SetActive(true);
                }, 1);
            }, 1);
        }

        MyCityMovedEvent evt = GameEvents.Get<MyCityMovedEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    /// <summary>
    /// Timer ids of the pending city appear and disappear steps; Exit removes both.
    /// </summary>
    private int cityAppearSeq;
    private int cityDisappearSeq;

    /// <summary>
    /// Only the city snapshot type produces output. Each money-list entry becomes goods with
    /// resource id 10000 plus its index; for example, [500, 0, 200] gives ids 10000, 10001 and
    /// 10002 with those amounts. Goods that cannot be pillaged are dropped, and the rest open the
    /// scout report with the target's position and name.
    /// </summary>
    private void Server_OnSpyFinished(CSMsgResult result, CSMsg msg)
    {
        CSBMSpyOnNS2C body = msg.stBody.stBMSpyOnNS2C;
        if (body.ieUnitType == (int)CommandParamType.CPTCityResource)
        {
            //city spy
        }
        else if (body.ieUnitType == (int)CommandParamType.CPTCity)
        {
            var citySnapShoot = body.stCitySnapshoot;
            List<int> resList = citySnapShoot.stRoleBase.aiMoneyList;
            List<Goods> list = new List<Goods>();
            for (int i = 0; i < resList.Count; i++)
            {
                int amount = resList[i];
                int resId = i + 10000;
                var goods = Goods.FromResItemId(resId, amount);
                if (goods.CanBePillaged)
                {
                    list.Add(goods);
                }
            }

            var p = new HandleScoutReportWindow.OpenParams();
            p.GoodsList = list;
            var pos = citySnapShoot.stCityBase.stPos;
            p.PosX = pos.ix;
            p.PosY = pos.iy;
            p.Who = citySnapShoot.szName;

            TCoreSystem<UISys>.Instance.OpenWindow("world/scout_report_window", true, UILayer.Forground, p);
        }
        else
        {
            Debug.Log("not impletement");
        }
    }


    /// <summary>
    /// Registers the single tile prefab under id 1, the id ReuseTile uses.
    /// </summary>
    private void LoadTilePrefabToDict()
    {
        GameObject prefab = GameUtils.LoadResource<GameObject>("Prefab/World/MapTile.prefab");
        m_mapTilePrefabDict.Add(1, prefab);
    }

    /// <summary>
    /// Clearing m_isSysEnabled first stops LateUpdate, CameraMoveTo and PollViewport from running
    /// against state that Exit is about to null. The cursor and arrow references are dropped, so
    /// the next Show call instantiates new ones.
    /// </summary>
    public void WillExit()
    {
        Debug.Log("[World Will Exit]");
        m_isSysEnabled = false;

        UnRegisterWorldEntityMgr(14);
        UnRegisterWorldEntityMgr(15);
        UnRegisterWorldEntityMgr(18);

        m_cursor = null;
        m_selectedArrow = null;
    }

    /// <summary>
    /// Undoes Enter. It drops the tile dictionaries and the render flag so the next Enter starts
    /// with a full render, and cleans the objects loader. It removes event, gesture and network
    /// subscriptions, clears all actors and stops the state machine. It then tells the world-map
    /// server the map was left and removes pending city-move timers.
    /// </summary>
    public void Exit()
    {
        TCoreSystem<UISys>.Instance.CloseWindow("zhuchangjing/major_interface_window", WindowFlag.None);
        TCoreSystem<UISys>.Instance.CloseWindow("world/home_indicate_ui_window", WindowFlag.None);

        m_hasBeginRenderMap = false;
        m_visibleMapTiles = null;

        m_mapTilePrefabDict = null;
        m_tilePoolDict = null;
        m_tileRecycleRootDict = null;

        if (m_objectsLoader != null)
        {
            m_objectsLoader.Clean();
            m_objectsLoader = null;
        }

        UnRegisterGameEvents();
        UnRegisterGestureEvent();
        UnRegisterNetworkHandler();

        //when exit this scene, clean up all dynamic entities
        TCoreSystem<ActorManager>.Instance.ClearAllActors(false);

        //stop fsm
        _fsm.Stop();
        NotifyExitMap();

        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(cityAppearSeq);
        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(cityDisappearSeq);
    }

    /// <summary>
    /// Every handler added here is removed in UnRegisterGestureEvent. The EasyTouch events are
    /// accessed through the type, so a missing removal would keep this system subscribed after
    /// Exit.
    /// </summary>
    private void RegisterGestureEvent()
    {
        EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchEnd += On_PinchEnd;
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;

        EasyTouch.On_LongTapStart += On_LongTapStart;
        EasyTouch.On_LongTap += On_LongTap;
        EasyTouch.On_LongTapEnd += On_LongTapEnd;

        EasyTouch.On_SimpleTap += On_SimpleTap;

        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragEnd += On_DragEnd;

        EasyTouch.On_TouchStart += On_TouchStart;
    }

    private void UnRegisterGestureEvent()
    {
        EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchEnd -= On_PinchEnd;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;

        EasyTouch.On_LongTapStart -= On_LongTapStart;
        EasyTouch.On_LongTap -= On_LongTap;
        EasyTouch.On_LongTapEnd -= On_LongTapEnd;

        EasyTouch.On_SimpleTap -= On_SimpleTap;

        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;

        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    /// <summary>
    /// Touches over UI are ignored. Otherwise the context's swipe handler, if there is one,
    /// receives the touch start.
    /// </summary>
    private void On_TouchStart(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.SwipeHandler != null)
        {
            _context.SwipeHandler.OnTouchStart(gesture);
        }
    }

    private void On_TouchStart2Fingers(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.PinchHandler != null)
        {
            _context.PinchHandler.OnTouchStart2Fingers(gesture);
        }
    }

    /// <summary>
    /// Pinch gestures follow the same pattern: ignored over UI, and forwarded to the context's
    /// pinch handler when one is present.
    /// </summary>
    private void On_PinchIn(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.PinchHandler != null)
        {
            _context.PinchHandler.OnPinchIn(gesture);
        }
    }

    private void On_PinchOut(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.PinchHandler != null)
        {
            _context.PinchHandler.OnPinchOut(gesture);
        }
    }

    private void On_PinchEnd(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.PinchHandler != null)
        {
            _context.PinchHandler.OnPinchEnd(gesture);
        }
    }

    /// <summary>
    /// Swipe start, swipe and swipe end go to the context's swipe handler under the same UI and
    /// null checks.
    /// </summary>
    private void On_SwipeStart(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.SwipeHandler != null)
        {
            _context.SwipeHandler.OnSwipeStart(gesture);
        }
    }

    private void On_Swipe(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.SwipeHandler != null)
        {
            _context.SwipeHandler.OnSwipe(gesture);
        }
    }

    private void On_SwipeEnd(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.SwipeHandler != null)
        {
            _context.SwipeHandler.OnSwipeEnd(gesture);
        }
    }

    private void On_DragStart(Gesture gesture)
    {
    }

    private void On_Drag(Gesture gesture)
    {
    }

    private void On_DragEnd(Gesture gesture)
    {
    }

    /// <summary>
    /// Asks the current state which handler should own this long tap and stores it as the context
    /// override, then invokes the context's long-tap handler. LongTap and LongTapEnd read
    /// LongTapHandler without choosing again.
    /// </summary>
    private void On_LongTapStart(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        WorldOpState opState = (WorldOpState)_fsm.CurrentStateObject;
        ILongTapGestureHandler handler = opState.GetLongTapGestureHandler(gesture);
        _context.OverrideLongTapHandler = handler;
        if (_context.LongTapHandler != null)
        {
            _context.LongTapHandler.OnLongTapStart(gesture);
        }
    }

    private void On_LongTap(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        // Each long-tap update publishes TapSceneEvent before forwarding to the handler.
        var evt = GameEvents.Get<TapSceneEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
        if (_context.LongTapHandler != null)
        {
            _context.LongTapHandler.OnLongTap(gesture);
        }
    }

    private void On_LongTapEnd(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        if (_context.LongTapHandler != null)
        {
            _context.LongTapHandler.OnLongTapEnd(gesture);
        }
    }

    /// <summary>
    /// Publishes TapSceneEvent, then asks the current state for a tap handler using the main
    /// camera. It stores that handler as the context override and invokes the context's tap
    /// handler.
    /// </summary>
    private void On_SimpleTap(Gesture gesture)
    {
        if (gesture.isOverGui)
        {
            return;
        }
        var evt = GameEvents.Get<TapSceneEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
        WorldOpState opState = (WorldOpState)_fsm.CurrentStateObject;
        ITapGestureHandler handler = opState.GetTapGestureHandler(gesture, Camera.main);
        _context.OverrideTapHandler = handler;

        if (_context.TapHandler != null)
            _context.TapHandler.OnTap(gesture);
    }

    /// <summary>
    /// Moves the camera to a whole-number tile coordinate.
    /// </summary>
    public void LocateTo(IntVector2 coord)
    {
        CameraMoveTo(new Vector2(coord.x, coord.y));
    }



    private MapObjectsLoader m_objectsLoader;
    private void LoadObjectsAsyncAtPos(Vector3 camPos)
    {
    }
    private Transform m_mapTilePoolRoot;
    private Transform m_mapRoot;

    //===========================================================
    #region navigate to island

    public void EnterOwnIsland()
    {
        // Leaves the world map by loading the MainLand scene behind the loading window.
        TCoreSystem<SceneMgr>.Instance.LoadSceneWithUI("MainLand", "loading_ui_window");
    }

    public Rect GetViewportAtPosition(Vector3 isoPos)
    {
        return GetIsoViewportRect(Vector3.zero);
    }
    #endregion

    public void OnObjAppear(object obj)
    {

    }

    public void OnObjDisappear(object obj)
    {

    }

    #region self city operation

    /// <summary>
    /// Requests a city move to the coordinate on the world-map connection. m_myCityInfo is not
    /// changed here; its position is updated only in Server_OnCityMoved.
    /// </summary>
    public void NotifyMoveCity(IntVector2 coordinate)
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(453);
        CSBMMoveCityNC2S body = msg.stBody.stBMMoveCityNC2S;
        BMPoint point = new BMPoint();
        point.ix = coordinate.x;
        point.iy = coordinate.y;
        body.stPoint = point;

        TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.WorldMapServer);
    }

    #endregion

    //============================================
    //服务器请求
    public void RequestCityInfo(System.Action<bool, string> callback)
    {
        // Fetches city info from the game server and rebuilds m_myCityInfo on success; the
        // callback may be null. Unlike the pushed city-info message, this path leaves
        // CityMoveCount unchanged and starts no login.
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(451);

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, CSMsg rsp)
        {
            if (result == CSMsgResult.RESULT_OK)
            {
                CSBMGetCityInfoRsp body = rsp.stBody.stBMGetCityInfoRsp;
                BMCityBase cityBase = body.stCityBase;
                InitMyCityInfo(cityBase.iUidCity, cityBase.stPos, cityBase.uiABStartTime, cityBase.uiABTime, cityBase.uiTimeLastMoveCity);
                if (callback != null)
                    callback(true, null);
            }
            else
            {
                if (callback != null)
                    callback(false, result.ToString());
            }
        },
            this,
            NetConnectionType.GameServer);
    }

    /// <summary>
    /// Refuses the player's own city id with an error log. Otherwise it sends a spy request of
    /// city-resource type on the world-map connection.
    /// </summary>
    public void NotifySpy(int cityId)
    {
        if (MyCityInfo.Id == cityId)
        {
            Debug.LogError("cannot spy yourself");
            return;
        }

        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(457);
        CSBMSpyOnNC2S body = msg.stBody.stBMSpyOnNC2S;
        body.iUidCity = cityId;
        body.ieUnitType = (int)CommandParamType.CPTCityResource;

        TCoreSystem<NetworkSys>.Instance.SendCSMsg(msg, NetConnectionType.WorldMapServer);
    }

    /// <summary>
    /// Compares squared distances so no square root is needed. Example: city at (10, 10), target at
    /// (13, 14) and view length 5 give 9 + 16 = 25 &lt;= 25, so the target is in view.
    /// </summary>
    public bool IsCoordinateInView(int x, int y)
    {
        //取出自己的坐标
        IntVector2 myWorldPos = MyCityInfo.WorldPosition;
        //计算两点距离
        int offsetX = myWorldPos.x - x;
        int offsetY = myWorldPos.y - y;
        int dist = offsetX * offsetX + offsetY * offsetY;
        //获取最大视野距离
        int maxViewLength = ConstantData.GetValue(10714);

        return (dist <= maxViewLength * maxViewLength);
    }

    public int GetWorldSize()
    {
        return ConstantData.GetValue(10701);
    }

    /// <summary>
    /// Both bounds are inclusive: with a world size of 100, coordinates 0 through 100 pass and 101
    /// fails.
    /// </summary>
    public bool ValidateCoordinate(int x, int y)
    {
        int worldSize = GetWorldSize();
        if (x >= 0 && x <= worldSize && y >= 0 && y <= worldSize)
        {
            return true;
        }
        return false;
    }

    //攻击目标城市
    public void RequestAttackCity(int troopId, int cityId, System.Action<bool, string> callback)
    {
        // Sends an attack request with unit type 0. The callback is invoked without a null check,
        // so callers must pass one.
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(459);
        CSBMAttackReq body = msg.stBody.stBMAttackReq;
        body.iUidTroops = troopId;
        body.uiUidCity = (uint)cityId;
        body.ieUnitType = 0; //0: city 1: mindispatch

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, CSMsg rspMsg)
        {
            if (result == CSMsgResult.RESULT_OK)
            {
                callback(true, null);
            }
            else
            {
                callback(false, result.ToString());
            }
        }, this, NetConnectionType.WorldMapServer);
    }


    //派遣前往矿区侦查
    public void RequestMarchToMind(int troopId, int mindId, System.Action<bool, string> callback)
    {
        // Reuses the attack message with the mine-dispatch unit type, putting the mine id, cast to
        // uint, into the city-id field. The callback must not be null.
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(459);
        CSBMAttackReq body = msg.stBody.stBMAttackReq;
        body.iUidTroops = troopId;
        body.uiUidCity = (uint)mindId;
        body.ieUnitType = (int)CommandParamType.CPTMineDistpatch; //0: city 1: mindispatch

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, CSMsg rspMsg)
        {
            if (result == CSMsgResult.RESULT_OK)
            {
                callback(true, null);
            }
            else
            {
                callback(false, result.ToString());
            }
        }, this, NetConnectionType.WorldMapServer);
    }

    //召回部队
    public void RequestRecallTroop(int troopid, System.Action<bool, string> callback)
    {
        // Sends a recall request for the troop on the world-map connection. The callback must not
        // be null.
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(461);
        CSBMRecallReq body = msg.stBody.stBMRecallReq;
        body.iUidTroops = troopid;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, CSMsg rspMsg)
        {
            if (result == CSMsgResult.RESULT_OK)
            {
                callback(true, null);
            }
            else
            {
                callback(false, result.ToString());
            }
        }, this, NetConnectionType.WorldMapServer);
    }

    public void RequestMineDetailInfo(int mineId, System.Action<bool, string, MineDetailInfo> callback)
    {
        // Reuses the spy message with the mine-dispatch unit type. On success it copies the mine
        // snapshot's count and state start time into a MineDetailInfo and also keeps the raw
        // snapshot. On failure the callback gets the result text and a null info.
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(457);
        CSBMSpyOnNC2S body = msg.stBody.stBMSpyOnNC2S;
        body.iUidCity = mineId;
        body.ieUnitType = (int)CommandParamType.CPTMineDistpatch;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult res, CSMsg rspMsg)
        {
            if (res != CSMsgResult.RESULT_OK)
            {
                callback(false, res.ToString(), null);
                return;
            }
            CSBMSpyOnNS2C body1 = rspMsg.stBody.stBMSpyOnNS2C;
            BMMineSnapshoot data = body1.stMineSnapshoot;
            MineDetailInfo info = new MineDetailInfo();
            info.Ammount = data.iCount;
            info.CurrentStateStartTime = data.uiTimeCurStateStart;
            info.Data = data;
            callback(true, null, info);
        }, this, NetConnectionType.WorldMapServer);
    }
}
