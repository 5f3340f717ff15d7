/*
 * Keeps a client-side model of each equipment factory building, keyed by building id, and links it
 * to server messages and game events. Requests to build, cancel, finish now, pick and unlock a
 * slot are sent to the game server. The model changes mostly in the handlers registered in
 * Initialize, which enqueue, remove or rebuild factory state and then publish events for
 * listeners. InitData and Server_OnUpdateBuildingData rebuild a whole factory from a
 * BuildingMakeInfo snapshot through InitFactoryInfo. Initialize must run before any other method,
 * since it creates the dictionary that every lookup uses.
 */
using System;
using System.Collections.Generic;
using zenrelin;
using UnityEngine;
using SkyWarProto;

[RegisterSystem(typeof(EquipmentFactorySys))]
public class EquipmentFactorySys : TCoreSystem<EquipmentFactorySys>, IInitializeable
{
    /// <summary>
    /// Factory state per building id; entries are added only through GetFactoryInfo, and nothing in
    /// this class removes them.
    /// </summary>
    private Dictionary<int, EquipmentFactoryInfo> m_infoDict;
    /// <summary>
    /// Cache for DEFAULT_UNLOCK_NUM, where 0 means the value has not been loaded yet.
    /// </summary>
    private int m_unlockNum;

    public void Initialize()
    {
        // The dictionary is created before the handlers are registered, so a response that arrives
        // right after registration can still find it.
        this.m_infoDict = new Dictionary<int, EquipmentFactoryInfo>(12);

        RegisterNetworkEvents();
    }

    public void UnInitialize()
    {
        UnRegisterNetworkEvents();
    }

    private void RegisterNetworkEvents()
    {
        // Each response type maps to one handler, and UnRegisterNetworkEvents must pass the same
        // type and handler pairs to detach them.
        NetworkSys.Instance.RegisterMsgHandler((ushort)CSMsgBodyChoice._CSEQUIPMAKERSP, Server_OnConfirmMakeEquip, NetConnectionType.GameServer);
        NetworkSys.Instance.RegisterMsgHandler((ushort)CSMsgBodyChoice._CSEQUIPGETCOMPLETERSP, Server_OnConfirmPickEquip, NetConnectionType.GameServer);
        NetworkSys.Instance.RegisterMsgHandler((ushort)CSMsgBodyChoice._CSUPDATABUILDINGRSP, Server_OnUpdateBuildingData, NetConnectionType.GameServer);
        NetworkSys.Instance.RegisterMsgHandler((ushort)CSMsgBodyChoice._CSCANCELMAKERSP, Server_OnConfirmCancelMakeEquip, NetConnectionType.GameServer);
    }

    private void UnRegisterNetworkEvents()
    {
        NetworkSys.Instance.UnRegisterMsgHandler((ushort)CSMsgBodyChoice._CSEQUIPMAKERSP, Server_OnConfirmMakeEquip, NetConnectionType.GameServer);
        NetworkSys.Instance.UnRegisterMsgHandler((ushort)CSMsgBodyChoice._CSEQUIPGETCOMPLETERSP, Server_OnConfirmPickEquip, NetConnectionType.GameServer);
        NetworkSys.Instance.UnRegisterMsgHandler((ushort)CSMsgBodyChoice._CSUPDATABUILDINGRSP, Server_OnUpdateBuildingData, NetConnectionType.GameServer);
        NetworkSys.Instance.UnRegisterMsgHandler((ushort)CSMsgBodyChoice._CSCANCELMAKERSP, Server_OnConfirmCancelMakeEquip, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Returns the factory for buildingId. When none exists it returns null, unless
    /// createIfNotExist is set, in which case a new default factory is stored and returned.
    /// </summary>
    public EquipmentFactoryInfo GetFactoryInfo(int buildingId, bool createIfNotExist)
    {
        EquipmentFactoryInfo factoryInfo = null;
        if (!this.m_infoDict.TryGetValue(buildingId, out factoryInfo))
        {
            if (createIfNotExist)
            {
                factoryInfo = CreateFactoryInfo(buildingId);
                this.m_infoDict[buildingId] = factoryInfo;
                return factoryInfo;
            }
        }
        
        return factoryInfo;
    }

    /// <summary>
    /// New factories start with MaxBuildQueue at the default slot count and report completion to
    /// OnFactoryBuildCompleted, so every factory made here asks the server for a refresh when a
    /// build finishes.
    /// </summary>
    private EquipmentFactoryInfo CreateFactoryInfo(int buildingId)
    {
        EquipmentFactoryInfo factoryInfo = new EquipmentFactoryInfo();
        factoryInfo.BuildingID = buildingId;
        factoryInfo.MaxBuildQueue = DEFAULT_UNLOCK_NUM;
        factoryInfo.onBuildCompleted += OnFactoryBuildCompleted;

        return factoryInfo;
    }

    /// <summary>
    /// Default number of unlocked build slots, read from the constant table and cached; if the
    /// table yields 0, the lookup repeats on every access.
    /// </summary>
    public int DEFAULT_UNLOCK_NUM
    {
        get
        {
            if (this.m_unlockNum == 0)
            {
                this.m_unlockNum = ConstantData.GetValue(10011);
            }
            return this.m_unlockNum;
        }
    }

    /// <summary>
    /// Seeds factories from a full snapshot list and creates any building not yet known; a null
    /// list is logged and ignored.
    /// </summary>
    public void InitData(List<BuildingMakeInfo> dataList)
    {
        if (dataList == null)
        {
            Debug.Log("BuildingMakeInfo is null");
            return;
        }
        for (int i = 0; i < dataList.Count; ++i)
        {
            BuildingMakeInfo buildingMakeInfo = dataList[i];
            int buildingId = buildingMakeInfo.iUidBuilding;
            EquipmentFactoryInfo factoryInfo = GetFactoryInfo(buildingId, true);
            // Slot count is the default plus the building's extra unlocked grids: a default of 2
            // and an iLevelUnlockGrid of 1 give 3. UnlockMakeSlot sends the reverse of this sum.
            factoryInfo.MaxBuildQueue = DEFAULT_UNLOCK_NUM + buildingMakeInfo.iLevelUnlockGrid;
            InitFactoryInfo(factoryInfo, buildingMakeInfo);
        }
    }

    /// <summary>
    /// Rebuilds a factory's queue and produced list from a server snapshot after Reset, so calling
    /// it again with a newer snapshot replaces the contents rather than appending. MaxBuildQueue is
    /// not touched here.
    /// </summary>
    private void InitFactoryInfo(EquipmentFactoryInfo factoryInfo, BuildingMakeInfo makeInfo)
    {
        factoryInfo.Reset();

        var buildQueue = factoryInfo.BuildQueue;
        var producedEquipList = factoryInfo.ProducedEquips;

        var equipQueues = makeInfo.astMakeQueue;
        uint makeStartTick = makeInfo.uiTimeMakeStart;
        if (equipQueues != null)
        {
            for (int i = 0; i < equipQueues.Count; ++i)
            {
                EquipQueueInfo equipMakeQueue = equipQueues[i];
                BuildInfo buildInfo = new BuildInfo();
                // The table row id folds the equipment's current quality into the config id:
                // config 12 at quality 3 gives 12*100+3 = 1203.
                int quality = TCoreSystem<EquipmentUpgradeMgr>.Instance.GetCurrentQuality(equipMakeQueue.iCfgIDEquip);
                int equipCfgId = quality + equipMakeQueue.iCfgIDEquip * 100;
                buildInfo.Equip = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipmentList>(equipCfgId) as ResEquipment;
                
                // Only the head of the queue is in progress, so only it gets the time elapsed
                // since uiTimeMakeStart: a current time of 1000 and a start of 940 give 60. Later
                // entries start from 0.
                if (i == 0)
                {
                    int curTick = (int)TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
                    int builtTime = (int)(curTick - makeStartTick);
                    factoryInfo.Enqueue(buildInfo, builtTime);
                }
                else
                {
                    factoryInfo.Enqueue(buildInfo, 0);
                }
            }
        }

        var completedEquipQueues = makeInfo.astCompleteQueue;
        if (completedEquipQueues != null)
        {
            for (int i = 0; i < completedEquipQueues.Count; ++i)
            {
                GoodMakeInfoSnapshot goodMakeInfoSnapshot = completedEquipQueues[i];
                // Each completed item becomes a fresh UserEquipment from EquipmentSys. It is kept
                // only if its config id resolves in the equipment table; otherwise it is dropped.
                UserEquipment userEquip = TCoreSystem<EquipmentSys>.Instance.CreateEquip();
                if (userEquip.InitWithDataSnapshot(goodMakeInfoSnapshot))
                {
                    producedEquipList.Add(userEquip);
                    Debug.LogWarning("equip count:" + TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(userEquip.Equip));
                }
            }
        }
    }

    /// <summary>
    /// Asks the server to finish the given build at once and reports success, or a generic failure
    /// text, to callback, which may be null. The local queue is not changed here.
    /// </summary>
    public void FinishImmediately(BuildInfo bi, int buildingId, Action<bool, string> callback)
    {
        var req = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSIMMAKEREQ);
        var makeReq = req.stBody.stImMakeReq;
        makeReq.iCfgIDEquip = bi.Equip.GetConfigID();
        makeReq.iUidBuilding = buildingId;
        NetworkSys.Instance.SendCSMsgWithCallback(req, (CSMsgResult result, CSMsg msgRsp) =>
            {
                if (callback != null)
                {
                    if (result == CSMsgResult.MSG_RESULT_SUCCESS)
                    {
                        callback(true, null);
                    }
                    else
                    {
                        callback(false, "operation failed");
                    }
                }
            }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Remaining build time is createTime minus builtTime when some time has elapsed, else the full
    /// createTime: a createTime of 60 and a builtTime of 20 give 40.
    /// </summary>
    private int GetBuildLeftTime(ResEquipment e, int builtTime)
    {
        if (builtTime > 0)
        {
            return (e.createTime - builtTime);
        }
        return e.createTime;
    }

    /// <summary>
    /// Completion hook wired up in CreateFactoryInfo. It only asks the server to refresh this
    /// building and does not change the local model itself.
    /// </summary>
    private void OnFactoryBuildCompleted(EquipmentFactoryInfo facInfo)
    {
        int buildingId = facInfo.BuildingID;
        CSMsg msg = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSREFRESHMAKERREQ);
        msg.stBody.stRefreshMakeInfoReq.iUidBuilding = buildingId;
        NetworkSys.Instance.SendCSMsg(msg, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Sends a make request without a callback; the item enters the local queue only when
    /// Server_OnConfirmMakeEquip handles the confirmation.
    /// </summary>
    public void Build(ResEquipment e, Building building)
    {
        var req = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSEQUIPMAKEREQ);
        req.stBody.stEquipMakeReq.iCfgIDEquip = zenrelin.ResEquipment_ext.GetConfigID(e);
        int buildingId = building.m_SerialID;
        req.stBody.stEquipMakeReq.iUidBuilding = buildingId;
        // Packs the building config id and level into one number: config 5 at level 3 gives
        // 5*1000+3 = 5003.
        req.stBody.stEquipMakeReq.iLockBuildingCfgID = building.Config.ID*1000 +building.Info.Level;

        Debug.Log("Make Equip, buildingUID:" + buildingId + ", equipCfgID:" + e.ID);
        TCoreSystem<NetworkSys>.Instance.SendCSMsg(req, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Requests cancellation of bi by its current position in the building's queue. On success the
    /// callback publishes EquipmentMakeCanceledEvent and reports the result. The local entry is
    /// removed in Server_OnConfirmCancelMakeEquip, and an unknown building is logged without the
    /// callback ever being called.
    /// </summary>
    public void CancelBuild(BuildInfo bi, int buildingId, Action<bool, String> callback)
    {
        var msg = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSCANCELMAKEREQ);
        EquipmentFactoryInfo facInfo = null;
        if (this.m_infoDict.TryGetValue(buildingId, out facInfo))
        {
            var queue = facInfo.BuildQueue;
            // The position is taken at send time. The server echoes an index back, and the handler
            // checks it against the queue bounds before removing anything.
            int index = queue.IndexOf(bi);
            msg.stBody.stCancelMakeReq.iUidBuilding = buildingId;
            msg.stBody.stCancelMakeReq.iIdx = index;
            msg.stBody.stCancelMakeReq.iCfgIDEquip = bi.Equip.GetConfigID();
            NetworkSys.Instance.SendCSMsgWithCallback(msg, (CSMsgResult result, CSMsg rspMsg) =>
                {
                    if (result == CSMsgResult.MSG_RESULT_SUCCESS)
                    {
                        var cancelRsp = rspMsg.stBody.stCancelMakeRsp;
                        int id = cancelRsp.iUidBuilding;

                        var buildQueue = facInfo.BuildQueue;

                        var equipmentMakeCanceledEvent = GameEvents.Get<EquipmentMakeCanceledEvent>();
                        equipmentMakeCanceledEvent.BuildingID = id;
                        TCoreSystem<EventSys>.Instance.Publish(equipmentMakeCanceledEvent);

                        if (callback != null)
                        {
                            callback(true, null);
                        }
                    }
                    else
                    {
                        if (callback != null)
                        {
                            callback(false, "Network error:" + result);
                        }
                    }
                }, this, NetConnectionType.GameServer);
        }
        else
        {
            Debug.LogError("cannot find equipmentfacInfo with buildingId:" + buildingId);
        }
    }

    /// <summary>
    /// Asks the server to hand over a produced item. The callback publishes RefreshHeroTipEvent
    /// whatever the result, and removal from ProducedEquips happens in Server_OnConfirmPickEquip.
    /// </summary>
    public void Pick(UserEquipment userEquip, int buildingUID)
    {
        var req = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSEQUIPGETCOMPLETEREQ);
        req.stBody.stEquipGetCompleteReq.iUidBuilding = buildingUID;
        req.stBody.stEquipGetCompleteReq.iUidGood = userEquip.Equip.ID;
        Debug.Log("Pick Equip, buildingUID:" + buildingUID + ", equipUID:" + userEquip.UID);
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, (CSMsgResult result, CSMsg message) =>
            {
                RefreshHeroTipEvent evt = GameEvents.Get<RefreshHeroTipEvent>();
                TCoreSystem<EventSys>.Instance.Publish(evt);
            }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Requests one more make slot, sending the current unlock level recovered from the slot count:
    /// a maxBuildQueue of 3 with a default of 2 sends 1. callback is called directly, and only when
    /// both the transport result and iIsSuccess report success, so it must not be null.
    /// </summary>
    public void UnlockMakeSlot(int buildingUID, int maxBuildQueue, Action callback)
    {
        CSMsg msg = NetworkSys.Instance.BuildCSMsg((int)CSMsgBodyChoice._CSEQUIPMAKEUNLOCKREQ);
        CSEquipMakeUnlockReq req = msg.stBody.stEquipMakeUnlockReq;
        req.iUidBuilding = buildingUID;
        req.ioldlevel = maxBuildQueue - DEFAULT_UNLOCK_NUM;
        NetworkSys.Instance.SendCSMsgWithCallback(msg, (CSMsgResult result, CSMsg message) =>
        {
            if (result == CSMsgResult.MSG_RESULT_SUCCESS)
            {
                CSEquipMakeUnlockRsp rsp = message.stBody.stEquipMakeUnlockRsp;
                if (rsp.iIsSuccess == 1)
                {
                    callback();
                }
            }
        }, this, NetConnectionType.GameServer);
    }

    // handlers

    private void Server_OnConfirmMakeEquip(CSMsgResult result, CSMsg msg)
    {
        // A failed transport result is logged and leaves the model unchanged.
        if (result != CSMsgResult.MSG_RESULT_SUCCESS)
        {
            Debug.LogError("Error:" + result);
            return;
        }

        int equipCfgId = msg.stBody.stEquipMakeRsp.iCfgIDEquip;
        int buildingId = msg.stBody.stEquipMakeRsp.iUidBuilding;
        ResEquipment equip = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipmentList>(equipCfgId) as ResEquipment;
        if (equip == null)
        {
            Debug.LogError("cannot find equip with id:" + equipCfgId);
        }

        // The new entry joins the tail of the queue with no elapsed time, and the factory is
        // created on demand if the building was never seen before.
        BuildInfo buildInfo = new BuildInfo() { Equip = equip, UID = equipCfgId };
        EquipmentFactoryInfo facInfo = GetFactoryInfo(buildingId, true);
        facInfo.Enqueue(buildInfo, 0);

        var equipmentMakeQueuedEvent = GameEvents.Get<EquipmentMakeQueuedEvent>();
        equipmentMakeQueuedEvent.BuildingID = buildingId;
        TCoreSystem<EventSys>.Instance.Publish(equipmentMakeQueuedEvent);
    }

    /// <summary>
    /// Removes the queued entry at the index the server echoes and publishes
    /// EquipmentMakeCanceledEvent; an out-of-range index or an unknown building is only logged.
    /// </summary>
    private void Server_OnConfirmCancelMakeEquip(CSMsgResult result, CSMsg msg)
    {
        CSCancelMakeRsp cancelRsp = msg.stBody.stCancelMakeRsp;
        int buildingId = cancelRsp.iUidBuilding;
        int index = cancelRsp.iIdx;
        EquipmentFactoryInfo facInfo = null;
        if (this.m_infoDict.TryGetValue(buildingId, out facInfo))
        {
            var buildQueue = facInfo.BuildQueue;
            if (index >= 0 && index < buildQueue.Count)
            {
                BuildInfo deQueuedInfo = buildQueue[index];
                facInfo.RemoveBuildInfo(deQueuedInfo);

                var equipmentMakeCanceledEvent = GameEvents.Get<EquipmentMakeCanceledEvent>();
                equipmentMakeCanceledEvent.BuildingID = buildingId;
                TCoreSystem<EventSys>.Instance.Publish(equipmentMakeCanceledEvent);
            }
            else
            {
                Debug.LogError("invalid index to biuldQueue");
            }
        }
        else
        {
            Debug.LogError("cannot find equipmentfacInfo with buildingId:" + buildingId);
        }
    }

    /// <summary>
    /// Full refresh from the server. Upgrade data is handed to EquipmentUpgradeMgr first, then
    /// every building already in the dictionary is rebuilt and gets an EquipmentMakeCompletedEvent.
    /// Buildings not yet known are skipped, not created.
    /// </summary>
    private void Server_OnUpdateBuildingData(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.MSG_RESULT_SUCCESS)
        {
            CSUpDataBuildingRsp rsp = msg.stBody.stUpDataBuildingRsp;

            List<BuildingMakeInfo> makeInfos = rsp.stBuildingMakeInfoMgr.astBuildingMakeInfoList;
            List<EquipMakeInfo> equipMakeInfos = rsp.stEquipMakeInfoMgr.astEquipMakeInfoList;
            
            TCoreSystem<EquipmentUpgradeMgr>.Instance.UpdateEquipmentMakeInfos(equipMakeInfos);

            for (int i = 0; i < makeInfos.Count; ++i)
            {
                BuildingMakeInfo info = makeInfos[i];
                int buildingUid = info.iUidBuilding;
                EquipmentFactoryInfo factoryInfo = null;
                if (m_infoDict.TryGetValue(buildingUid, out factoryInfo))
                {
                    InitFactoryInfo(factoryInfo, info);

                    var equipmentMakeCompletedEvent = GameEvents.Get<EquipmentMakeCompletedEvent>();
                    equipmentMakeCompletedEvent.BuildingID = buildingUid;
                    TCoreSystem<EventSys>.Instance.Publish(equipmentMakeCompletedEvent);
                }
            }
        }
    }

    /// <summary>
    /// Removes the produced item whose UID matches the server's iUidGood and publishes
    /// UserEquipmentPickedEvent with its position before removal; if nothing matches, the id is
    /// logged.
    /// </summary>
    private void Server_OnConfirmPickEquip(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.MSG_RESULT_SUCCESS)
        {
            CSEquipGetCompleteRsp rsp = msg.stBody.stEquipGetCompleteRsp;
            int buildingId = rsp.iUidBuilding;
            EquipmentFactoryInfo facInfo = null;
            if (this.m_infoDict.TryGetValue(buildingId, out facInfo))
            {
                bool isRemoveSucceed = false;
                int goodId = rsp.iUidGood;
                var producedList = facInfo.ProducedEquips;
                var producedEquipNum = producedList.Count;
                for (int i = 0; i < producedEquipNum; ++i)
                {
                    UserEquipment equip = producedList[i];
                    // The loop stops at the first match, so only one item is removed even if UIDs
                    // repeat, and the break right after Remove means the count taken before
                    // removal is never used again.
                    if (equip.UID == goodId)
                    {
                        producedList.Remove(equip);

                        // Some handlers may need to know the original index.
                        var userEquipmentPickedEvent = GameEvents.Get<UserEquipmentPickedEvent>();
                        userEquipmentPickedEvent.UserEquip = equip;
                        userEquipmentPickedEvent.BuildingID = buildingId;
                        userEquipmentPickedEvent.PickedEquipIndexInQueue = i;
                        TCoreSystem<EventSys>.Instance.Publish(userEquipmentPickedEvent);

                        isRemoveSucceed = true;
                        break;
                    }
                }
                if (!isRemoveSucceed)
                {
                    Debug.LogError("cannot find goodId in producedList:" + goodId);
                }
            }
        }
    }
}
