/*
 * Defines the game's event payload types, plus the main-land context and the gesture handlers that
 * raise or consume those events. GameEvents.Get hands out one shared instance per event type;
 * publishers fill it in and pass it to EventSys.Publish, as the long-tap handler does.
 * GameModeContext holds the current build, edit and active objects, and reads the selection from
 * the state machine it is given. The swipe handler drags the selected building by changing its
 * logical grid cell. The long-tap handler turns a hit on a building into a LongTapOnBuildingEvent.
 */
using System;
using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.physics;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameEvents
{
    /// <summary>
    /// Cache keyed by the event's runtime type. Entries are created lazily and never removed, so it
    /// holds at most one object per event class for the life of the program.
    /// </summary>
    static Dictionary<Type, object> _eventInstanceDict = new Dictionary<Type, object>();

    /// <summary>
    /// Returns the same object on every call for a given T, so a publisher that overwrites its
    /// fields also changes what earlier receivers see. Listeners should copy anything they need to
    /// keep rather than store the event. The first call builds the instance with the parameterless
    /// constructor that the new() constraint requires.
    /// </summary>
    public static T Get<T>() where T : class, new()
    {
        object eventObj = null;
        var type = typeof(T);
        if (_eventInstanceDict.TryGetValue(type, out eventObj))
        {
            return eventObj as T;
        }

        var instance = new T();
        _eventInstanceDict.Add(type, instance);
        return instance;
    }
}
public class CollectResourceEvent
{
    public enum ResourceType
    {
        Gold,
        Diamond,
        RoleExp,
        Resource,
        Equipment
    }
    /// <summary>
    /// Describes one collected item: its resource category, the amount, and the sprite to show.
    /// </summary>
    public class CollectInfo
    {
        public ResourceType Type;
        public int Ammount;
        public Sprite Icon;
    }
}

/// <summary>
/// 即将开启建造状态
/// </summary>
public class PrepareBuildEvent
{
    public zenrelin.ResBuildingShop Info { get; set; }
}

/// <summary>
/// 打断了建造或编辑状态，回到常态
/// </summary>
public class InterruptBuildOrEditEvent
{

}

/// <summary>
/// 玩家确定该此建造的位置
/// </summary>
public class ConfirmBuildEvent
{
    public BuildObjectInfo BuildingObject { get; set; }
}

/// <summary>
/// 玩家取消此次建造
/// </summary>
public class CancelBuildEvent { }

/// <summary>
/// 编辑某个建筑
/// </summary>
public class EditBuildingEvent
{
    public Building Building { get; set; }
}

/// <summary>
/// 确定此次编辑
/// </summary>
public class ConfirmEditEvent
{
    public Building Building { get; set; }
}

/// <summary>
/// 取消此次编辑
/// </summary>
public class CancelEditEvent
{
    public EditingObjectInfo EditingObject { get; set; }
}

public class LongTapOnBuildingEvent
{
    public Building Building { get; set; }
}

/// <summary>
/// 选中了某个建筑
/// </summary>
public class SelectBuildingEvent
{
    public Building Building { get; set; }
}

/// <summary>
/// 再编辑另一个建筑的状态下，点击另一个建筑，可以开始编辑另一个建筑
/// </summary>
public class EditAnotherBuildingEvent
{
    /// <summary>
    /// Carries the edit already in progress together with the newly tapped building, so a single
    /// handler sees both.
    /// </summary>
    public EditingObjectInfo CurrentEditingObject { get; set; }
    public Building AnotherBuilding { get; set; }
}

/// <summary>
/// 在主场景下点击空地触发的事件
/// </summary>
public class TapSceneEvent
{
    public TapSceneEvent() { }
}


public class EquipmentStoreBuiltEvent
{
    public EquipmentStoreBuiltEvent() { }
    public EquipmentStoreComponent Store { get; set; }
}

public class EquipmentStoreRemovedEvent
{
    public EquipmentStoreComponent Store { get; set; }
}

public class BuildingUpgradeStartedEvent
{
    public BuildingUpgradeStartedEvent() { }
    public Building TheBuilding { get; set; }
    public CountDown UpgradeCountDown { get; set; }
}



public class EquipmentMakeQueuedEvent
{
    /// <summary>
    /// The initializer applies only once, when GameEvents.Get first builds the shared instance.
    /// After that the field keeps whatever value the last publisher set.
    /// </summary>
    public int BuildingID = 0;
    public EquipmentMakeQueuedEvent() { }
}

public class EquipmentMakePickedEvent
{
    public EquipmentMakePickedEvent()
    {
    }
}

public class EquipmentMakeCanceledEvent
{
    public int BuildingID = 0;
    public EquipmentMakeCanceledEvent()
    {
    }
}

public class EquipmentMakeCompletedEvent
{
    public int BuildingID = 0;
    public EquipmentMakeCompletedEvent() { }
}

public class EquipmentQueueRefreshEvent
{
    public EquipmentQueueRefreshEvent() { }
}


public class UserEquipmentPickedEvent
{
    public UserEquipment UserEquip;
    public int BuildingID;
    public int PickedEquipIndexInQueue;
    public UserEquipmentPickedEvent() { }
}

public class UserEquipmentAddEvent
{
    public UserEquipment Equip;
    public UserEquipmentAddEvent() { }
}

public class UserEquipmentRemoveEvent
{
    public UserEquipment Equip;
    public UserEquipmentRemoveEvent() { }
}

public class UserEquipmentUpdateEvent
{
    public UserEquipment Equip;
    public UserEquipmentUpdateEvent() { }
}

public class EquipmentQualityUpgradeEvent
{
    public zenrelin.ResEquipment Equip { get; set; }
    public int TargetQuality { get; set; }
    public EquipmentQualityUpgradeEvent() { }
}

public class OrderStartCDEvent
{
    public float cdTime;
    public OrderStartCDEvent(){ }
}


public class BuildingStartUpgradeEvent
{
    public Building TheBuilding;
    public BuildingStartUpgradeEvent() { }
}

public class ClientUpgradeCompletedEvent
{
    public Building TheBuilding { get; set; }
    public ClientUpgradeCompletedEvent() { }
}

public class BuildingUpgradeCompletedEvent
{
    public Building Building { get; set; }
    public BuildingUpgradeCompletedEvent() { }
}

public class GameServerConnectedEvent
{ }

public class GameServerDisConnectedEvent
{ }

/// <summary>
/// 服务器返回建筑创建成功，由组件响应
/// </summary>
public class BuildingCreateSuccessEvent : IActorComponentEvent
{
    public BuildingCreateSuccessEvent() { }
    public Building TheBuilding;
}

public class OpenWindowCancelBuildOrEditStateEvent { }
public class CurrencyChangeEvt 
{
    public List<BagChangeItem> bag_change_list { get; set; }

    public CurrencyChangeEvt()
    {

    }
}

public class HeroRefreshEvt 
{
    public int hero_uid { get; set; }
}

public class HeroHpRefreshEvt
{
    public int hero_uid { get; set; }
}

public class HeroEquipChangEvt 
{
    public int hero_uid { get; set; }
}

public class HeroAttrChangeEvt 
{
    public HeroAttribute attr { get; set; }
}

#region 探索相关的事件
public class TroopStartPatrolEvent
{
    public Troop TheTroop;
}

public class LevelChallengeVictoryEvent
{
    public zenrelin.ResHeroPveLevel Level;
}

public class ReFreshExploreTipEvent
{ }


#endregion

public class AdjustHeroToCurrentTroopEvent
{
    public Hero TheHero;
    public int ToPosition;
}

public class SwapHeroesInSameTroopEvent
{
    public Hero Hero1;
    public Hero Hero2;
    public Troop TheTroop;
}

public class RemoveHeroFromCurrentTroopEvent
{
    public Hero TheHero;
}

public class TroopNameUpdateEvent
{
    public Troop theTroop;
}

public class LoginSuccessEvent
{

}

#region 主界面 引导任务
public class NewOrderCreatedEvent
{
    public List<Order> Orders;
}

public class OrderRefreshedEvent
{
    public Order TheOrder;
}

public class OrderSubmitedEvent
{
    public uint NextSubmitTime;
}
#endregion

public class NewDemandCreatedEvent
{
    public List<Demand> Demands;
}

public class SelectHeroDemandEvent
{
    public Demand TheDemand;
}

public class SelectHeroActorEvent
{
    public HeroActor TheHero { get; set; }
}

public class SyncTeamHp
{
    public int team_uid;
    public int curr_hp;
}
public class YellSkill
{
    public int team_id;
    public string name = string.Empty;
    public string hero_icon = string.Empty;
}
public class RoundChange
{
    public int round;
}
public class DamagePopup
{
    public DamageType damage_type;
    public int damage_value;
    public Transform bind_point;
    /// <summary>
    /// Defaults to the hurt effect type, so publishers only need to set it for other kinds of
    /// effect.
    /// </summary>
    public SkyWarProto.ENUMEFFECTTYPE effct_type = SkyWarProto.ENUMEFFECTTYPE.EEFFECTTYPE_HURT;
}

public class RefreshMailUnreadNumEvent { }

public class RefreshMainMailWindowEvent { }

public class RefreshHeroTipEvent { }

public class RefreshHeroWoundedTimeEvent
{
    public Hero hero;
}

#region 英雄面板
public class OpenHeroWindowEvent { }
public class CloseHeroWindowEvent { }
#endregion

#region 野外消息

public class CameraStartMoveEvent
{

}


public class CameraMovedEvent
{

}

public class SelectWorldBuildingEvent
{
    public WorldBuilding TheBuilding;
}

public class SelectWorldTroopEvent
{
    public WorldTroop TheTroop;
}

public class SelectWorldMineEvent
{
    public WorldMine TheMine;
}

public class SelectEmptyPlaceEvent
{
    public IntVector2 Coordinate;
}

public class WorldTroopBackEvent
{
    public WorldTroop TheTroop;
}

public class WorldCityShieldChangedEvent
{
    public uint ShieldStartTime;
    public uint ShieldDurationTime;
}

public class MyCityShieldRefreshedEvent
{

}

public class MyCityMovedEvent
{

}

public class UpdateTrackTroopState
{}

//-玩家回到野外
public class EnterWorldSceneEvent { }

//-玩家回到内城
public class EnterMainLandSceneEvent { }

#endregion

/// <summary>
/// Gets its event plumbing from the generic TActorComponentEvent base, parameterised with itself,
/// and adds no fields.
/// </summary>
public class BuildingSynchronizedEvt : TActorComponentEvent<BuildingSynchronizedEvt>
{}

public class TradeBuySuccessEvent
{
    public UserEquipment userEquip;
}

public class TradeItemEditedEvent
{
    
}
public class TaskUpdatedEvent
{
    public GameTask TheTask;
}

public class GameSysUnlockEvent { }

public class RoleInfoModifiedEvent { }

/// <summary>
/// 角色升级
/// 领取大等级礼包
/// </summary>
public class RoleLevelUpdateEvent { }

/// <summary>
/// 同步新信息
/// </summary>
public class SyncNewMsgEvent { }

/// <summary>
/// 和服务器断开连接
/// </summary>
public class LoseConnection { }

/// <summary>
/// 刷新商城红点
/// </summary>
public class RefreshShopTipEvent { }

public class OpenShopWindowEvent { }

public class CloseShopWindowEvent { }

public class EnterNormalStateEvent { }

public class ExitNormalStateEvent { }

public class LastWindowOpenEvent { }

public class LastWindowCloseEvent { }

public class ClearPreviousTaskGuideEffect { }

public class ProsperityRefreshEvent { }

/// <summary>
/// 充值成功
/// </summary>
public class ChargeSuccessEvent { }

public class RefreshRoleHeadEvent { }

/// <summary>
/// -游戏模式上下文
/// </summary>
public class GameModeContext : BaseGameContext
{
    /// <summary>
    /// Assigned through SetStateMachine. SelectedObject reads through it, so it must be set before
    /// that property is used.
    /// </summary>
    StateMachine<GameModeState,GameModeEvent> _fsm;
    /// <summary>
    /// 当前建筑参数
    /// </summary>
    public BuildObjectInfo BuildingObject { get; set; }

    /// <summary>
    /// 当前编辑物体参数
    /// </summary>
    public EditingObjectInfo EditingObject { get; set; }

    /// <summary>
    /// 当前处于操控状态的物体
    /// </summary>
    public SceneActor ActiveObject{get;set;}

    public void SetStateMachine(StateMachine<GameModeState,GameModeEvent> fsm)
    {
        _fsm = fsm;
    }

    /// <summary>
    /// Not stored here. It asks the state machine for its current state object and returns that
    /// state's SelectedObject. This requires the current state to be a MainLandOpState, since the
    /// as-cast gives null for any other type.
    /// </summary>
    public SceneActor SelectedObject
    {
        get
        {
            var opState = _fsm.CurrentStateObject as MainLandOpState;
            return opState.SelectedObject;
        }
    }

    /// <summary>
    /// On the main land, swipes and pinches go to the inherited camera handler and taps go to the
    /// scene-object tap handler. Long taps get no default handler.
    /// </summary>
    public override void InitDefaultGestureHandlers()
    {
        DefaultSwipeHandler = cameraHandler;
        DefaultPinchHandler = cameraHandler;
        DefaultTapHandler = GestureHandler.MainLandSceneObjectTapHandler;
        DefaultLongTapHandler = null;
    }
}

public class MainLandBuildingLongTapHandler:ILongTapGestureHandler
{
    /// <summary>
    /// Does all its work when the long tap starts. It turns the touch point into an isometric ray
    /// from the main camera and takes the first isometric collider hit at any distance. It
    /// publishes only when that object's ActorController holds a Building; misses and non-building
    /// hits do nothing beyond the warning log.
    /// </summary>
    public void OnLongTapStart(Gesture gesture)
    {
        Debug.LogWarning("Long tap building check");
        var view = Isometric.ScreenSpaceToIsoRay(gesture.position, Camera.main);

        IsoRaycastHit hitInfo;
        GameObject obj = null;

        if (IsoPhysics.Raycast(view, out hitInfo, Mathf.Infinity))
        {
            obj = hitInfo.Collider.gameObject;

            var ctrl = obj.GetComponent<ActorController>();
            if (ctrl != null && ctrl.Actor is Building)
            {
                Debug.Log("publish Long tap on building event");
                // The shared event instance is reused, so its Building field is overwritten before
                // every publish.
                var evt = GameEvents.Get<LongTapOnBuildingEvent>();
                evt.Building = ctrl.Actor as Building;
                TCoreSystem<EventSys>.Instance.Publish(evt);
            }

        }
    }

    public void OnLongTap(Gesture gesture)
    {
    }

    public void OnLongTapEnd(Gesture gesture)
    {
    }
}

public class MainLandBuildingSwipeHandler:ISwipeGestureHandler
{
    /// <summary>
    /// State captured by OnSwipeStart and read on each OnSwipe: the finger's iso point and the
    /// building's logical cell when the drag began, plus a flag that is set when a second finger
    /// appears.
    /// </summary>
    Vector3 originSwipeIsoPosition;
    int originLogixX, originLogixY;
    bool isCanceled;

    public void OnTouchStart(Gesture gesture)
    {
    }

    /// <summary>
    /// Requires the selected object to be a Building. Its current logical X and Y become the base
    /// that later offsets are added to, and the touch point is projected onto the iso plane at
    /// height 0.
    /// </summary>
    public void OnSwipeStart(Gesture gesture)
    {
        var obj = TCoreSystem<MainLandSys>.Instance.Context.SelectedObject;

        Debug.LogWarning("get object for swipe:" + obj.m_SerialID); 
        var building = TCoreSystem<MainLandSys>.Instance.Context.SelectedObject as Building;
        var bv = building.BuildingViewComponent;
        originLogixX = bv.m_LogicX;
        originLogixY = bv.m_LogicY;

        originSwipeIsoPosition = Isometric.ScreenToIsoPoint(gesture.position, 0);
        isCanceled = false;
    }

    public void OnSwipe(Gesture gesture)
    {
        // A second finger cancels the drag for the rest of this swipe, and only the next
        // OnSwipeStart clears the flag. The building stays at the last cell it was moved to rather
        // than returning to its origin.
        if (gesture.touchCount > 1)
        {
            isCanceled = true;
            return;
        }

        if(isCanceled)
        {
            return;
        }

        var cam = TCoreSystem<MainLandSys>.Instance.MainCamera;

        var curIsoPos = Isometric.ScreenToIsoPoint(gesture.position, 0);

        // Offsets are measured from the start of the swipe, not from the previous frame, so
        // rounding does not accumulate. Example: origin cell (5, 7) with offset (2.4, 0, -1.6)
        // gives cell (7, 5), because iso x maps to logical X and iso z to logical Y. Offsets with
        // a magnitude of 0.1 or less leave the cell untouched.
        var offset = curIsoPos - originSwipeIsoPosition;
        if(offset.magnitude > 0.1f)
        {
            var building = TCoreSystem<MainLandSys>.Instance.Context.SelectedObject as Building;
            var theView = building.BuildingViewComponent;
            theView.m_LogicX = originLogixX + Mathf.RoundToInt(offset.x);
            theView.m_LogicY = originLogixY + Mathf.RoundToInt(offset.z);
        }
    }



    public void OnSwipeEnd(Gesture gesture)
    {
    }


}
