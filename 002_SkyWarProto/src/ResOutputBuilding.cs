/*
 * Resource output component. It binds to the building's ResOutputInfo from ResOutputSys and lets
 * its ResourceCalculator decide when output can be picked. The calculator's can-pick callback
 * shows a bubble with the resource item's icon. Clicking the bubble plays the collect effect and
 * sound, then asks the game server to collect; only a successful reply resets the calculator. Data
 * loads once, from Initialize or a later building synchronization event, and the calculator
 * handlers are detached in UnInitialize.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;

/// <summary>
/// 定时产生某种资源(gold/food/...)的建筑物,如黄金矿,农田。
/// </summary>
public class ResOutputBuilding : BuildingComponent
{
    /// <summary>
    /// 当前资源生成数量
    /// </summary>
    public int m_resourceCount
    {
        get
        {
            // Reads 0 until data is loaded.
            if (m_info != null)
            {
                return m_info.Calculator.CurrentNum;
            }
            return 0;
        }
    }

    /// <summary>
    /// 上一次拾取时刻
    /// </summary>
    public uint m_lastPickTime { get; private set; }

    private ResOutputInfo m_info;
    /// <summary>
    /// Guards TryInitData so the calculator handlers are attached once per initialization; cleared
    /// in UnInitialize.
    /// </summary>
    private bool m_hasInitialized;

    #region life cycle
    public ResOutputBuilding() : base() { }

    public override void Initialize()
    {
        base.Initialize();

        this.m_OwnerActor.RegisterComponentEvent<BuildingSynchronizedEvt>(OnBuildingSynchronized);
        
        // Tried here and again on each synchronization event; the flag stops a second load, and
        // temporary objects are skipped.
        TryInitData();
    }

    void TryInitData()
    {
        if (m_hasInitialized)
        {
            return;
        }
        var building = GetOwner() as Building;
        if (building.IsTempObject)
        {
            return;
        }

        int buildingId = building.m_SerialID;
        // The info is looked up by serial ID, together with the building's config and level.
        m_info = TCoreSystem<ResOutputSys>.Instance.GetInfo(buildingId, building.ConfigID, building.Info.Level, true);
        m_info.Calculator.OnFullHandler += OnFull;
        m_info.Calculator.OnCanPickHandler += OnCanPick;

        m_hasInitialized = true;
    }


    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        
        if (m_info != null && m_info.Calculator != null)
        {
            // Asks the calculator to re-check at once after the view is created; skipped if data
            // is not loaded.
            m_info.Calculator.CheckNow();
        }
    }

    public override void UnInitialize()
    {
        base.UnInitialize();

        if (this.m_info != null)
        {
            m_info.Calculator.OnFullHandler -= OnFull;
            m_info.Calculator.OnCanPickHandler -= OnCanPick;
        }
        
        m_hasInitialized = false;
    }

    /// <summary>
    /// 刷新可拾取图标
    /// </summary>
    void RefreshPickableIcon()
    {
        // The bubble shows the icon of the item named in the resource config.
        if (m_info.Calculator.CanPick)
        {
            int itemId = m_info.ResourceConfig.itemid;
            ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem;
            DisplayOutputBubble(item.GetIconSprite());
        }
        else
        {
            DisappearOutputBubble();
        }
    }

    public override void OnClickOutputBubble(BuildingBubbleView v)
    {
        base.OnClickOutputBubble(v);
        int itemId = m_info.ResourceConfig.itemid;
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem;
        // The effect shows the current count before Pick, because the count only resets after the
        // server replies.
        TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(GetResType(itemId), v.transform, this.m_resourceCount, item.GetIconSprite());

        DisappearOutputBubble();

        PlayResourceSound(itemId);

        // Pick does nothing if the calculator no longer allows picking, though the bubble is
        // already hidden by then.
        Pick();
    }

    void PlayResourceSound(int itemId)
    {
        string clip;
        // Known item IDs get their own collect clip; any other ID uses the general resources clip.
        switch (itemId)
        {
            case 10001:
                clip = AudioConstant.SET_OIL;
                break;
            case 10002:
                clip = AudioConstant.SET_ALLOY;
                break;
            case 10003:
                clip = AudioConstant.SET_CRYSTALS;
                break;
            default:
                clip = AudioConstant.SET_RESOURCES;
                break;
        }
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(clip, 1f);
    }

    void OnCanPick(ResourceCalculator c)
    {
        RefreshPickableIcon();
    }

    void OnFull(ResourceCalculator c)
    {

    }

    /// <summary>
    /// 获取建筑当前状态对应的产量配置
    /// </summary>
    /// <returns>The current config.</returns>
    public ResResOutput GetCurrentConfig()
    {
        Building building = GetOwner() as Building;

        // The output config key is config ID × 1000 + level: config 12 at level 3 reads entry
        // 12003.
        int tmp = building.Config.ID * 1000 + building.Info.Level;
        ResResOutput cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResResOutputList>(tmp) as ResResOutput;
        return cfg;
    }
    #endregion

    public override void OnSelect(Building building)
    {
        base.OnSelect(building);

        TCoreSystem<UISys>.Instance.OpenWindow("ResBuildingWindow/ResBuilding_ui_window",
            true, UILayer.Dynamic, building);
    }

    void Pick(System.Action<int> succCallback = null)
    {
        Building building = GetOwner() as Building;
        // Sends a request only when the calculator allows a pick.
        if (m_info.Calculator.CanPick)
        {
            CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(PBMessageType.RESOURCE_GET);
            msg.stBody.stResourceGetReq.iUidBuilding = building.m_SerialID;
            TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg,
                (CSMsgResult result, CSMsg recv_msg) =>
                {
                    Debug.Log("Pick Resource success!!!");
                    if (result == CSMsgResult.Success && recv_msg != null && recv_msg.stBody != null && recv_msg.stBody.stResourceGetRsp != null)
                    {
                        // The amount is read before Calculator.Pick resets it, so succCallback
                        // receives the collected value. Failed or empty replies leave the
                        // calculator and bubble unchanged.
                        int value = m_info.Calculator.CurrentNum;
                        m_info.Calculator.Pick();
                        RefreshPickableIcon();

                        if (succCallback != null)
                        {
                            succCallback(value);
                        }
                    }
                },GetOwner().gameObject, NetConnectionType.GameServer);
        }
    }
    


    void OnBuildingSynchronized(IActorComponentEvent evt)
    {
        TryInitData();
    }

    public ResourceCollectSys.ResType GetResType(int itemId)
    {
        // Unknown item IDs log an error and fall back to Gold.
        switch (itemId)
        {
            case 10000:
                return ResourceCollectSys.ResType.Gold;
            case 10001:
                return ResourceCollectSys.ResType.Oil;
            case 10002:
                return ResourceCollectSys.ResType.Iron;
            case 10003:
                return ResourceCollectSys.ResType.Crystal;
        }
        Debug.LogError("no approriate resType found");
        return ResourceCollectSys.ResType.Gold;
    }


    protected override void OnEnterIdleState()
    {
        // In the idle state the view plays the "work" animation with the Working effect state.
        m_viewComp.PlayAnimation("work", null);
        m_viewComp.SetFxToState(BuildingState.Working);
    }
    
}
