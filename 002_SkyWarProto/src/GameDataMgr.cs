/*
 * Stores the login data sent by the game server. Init registers eleven message handlers on the
 * game server connection, each paired with an unregistration in UnInit. Every handler first passes
 * the result through HandleError, then keeps the payload in a property and passes it to the
 * matching game system. The enter-game response sets IsDataReady, and Reset clears it. The second
 * part loads four config tables through TableLoader callbacks into lists and ID-keyed
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

using zenrelin;

using ProtoBuf;

[RegisterSystem(typeof(GameDataMgr))]
public partial class GameDataMgr:TCoreSystem<GameDataMgr>{

    /// <summary>
    /// Set only by the enter-game response and cleared only by Reset. Readable through IsDataReady.
    /// </summary>
    bool isNetDataReady;

    #region Properties

    //基础信息

    public uint UID { get; set; }
    public string Name { get; set; }
    public int LoginDayCount { get; set; }

    public string ServerIP { get; set; }
    public bool IsLogin { get; set; }

    public bool IsDataReady
    {
        get
        {
            return isNetDataReady;
        }
    }

    public string IP { get; set; }

    #endregion

    #region NetData Handlers

    public void Init()
    {
        Debug.Log(">>> GameDataMgr Initialize.");
        // UnInit runs first, so every registration below follows an unregistration of the same
        // handler.
        UnInit();
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_ACTOR_RSP, OnLoginActorResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_MAP_BUILD_MGR_RSP, OnLoginMapBuildMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_BUILDING_MAKEINFO_MGR_RSP, OnLoginBuildingMakeInfoMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_BACKPACKET_MGR_RSP, OnLoginBackPacketMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_EQUIP_MAKEINFO_MGR_RSP, OnLoginEquipMakeInfoMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_ENTER_GAME_RSP, OnLoginEnterGameResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_HERO_INFO, OnLoginHeroInfo, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_TROOPS_MGR_RSP, OnLoginTroopsMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_ORDERLIST_RSP, OnLoginOrderListResponse , NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_DEMANDS_RSP, OnLoginDemandsListResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)MSG.MSG_LOGIN_RSP, OnLoginRsp, NetConnectionType.GameServer);

    }

    public void UnInit()
    {
        Debug.Log(">>> GameDataMgr UnInitialize.");
        // This list must mirror Init's. A handler added there without a match here would never be
        // unregistered.
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_ACTOR_RSP, OnLoginActorResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_MAP_BUILD_MGR_RSP, OnLoginMapBuildMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_BUILDING_MAKEINFO_MGR_RSP, OnLoginBuildingMakeInfoMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_BACKPACKET_MGR_RSP, OnLoginBackPacketMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_EQUIP_MAKEINFO_MGR_RSP, OnLoginEquipMakeInfoMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_ENTER_GAME_RSP, OnLoginEnterGameResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_HERO_INFO, OnLoginHeroInfo, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_TROOPS_MGR_RSP, OnLoginTroopsMgrResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_ORDERLIST_RSP, OnLoginOrderListResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_DEMANDS_RSP, OnLoginDemandsListResponse, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)MSG.MSG_LOGIN_RSP, OnLoginRsp, NetConnectionType.GameServer);
    }

    #endregion
    #region Role
    public RoleInfo RoleInfo{get;private set;}

    void OnLoginActorResponse(CSMsgResult result, CSMsg msg)
    {
        Debug.Log("receive login actor response");

        // On failure the message is dropped after logging, and RoleInfo keeps its previous value.
        if (!HandleError(result, msg))
        {
            return;
        }

        RoleInfo roleInfo = msg.stBody.stLoginActorRsp.stRoleInfo;
        this.RoleInfo = roleInfo;
        TCoreSystem<RoleSys>.Instance.InitRoleInfo(roleInfo);

        TCoreSystem<BagSys>.Instance.InitCurrency(roleInfo.aiMoneyList);

        // Progress is set to the gate after the last completed one, for example completed gate 5
        // gives 6. A value of 0 or less leaves progress untouched.
        if(roleInfo.iCompleteGateID > 0)
        {
            TCoreSystem<PveLevelSys>.Instance.SetProgress(roleInfo.iCompleteGateID + 1);
        }

    }


    void OnLoginRsp(CSMsgResult result ,CSMsg msg) 
    {
        // Passes the name from the login response to the role system.
        TCoreSystem<RoleSys>.Instance.InitRoleName(msg.stBody.stLoginRsp.szName);
    }



    #endregion

    #region Mapbuild Builds

    public List<MapBuilding> MapBuildingList { get; set; }

 
    void OnLoginMapBuildMgrResponse(CSMsgResult result, CSMsg msg)
    {
        Debug.Log(">>receive mapbuilding response");

        if (!HandleError(result, msg))
        {
            return;
        }

        MapBuildingMgr mapbuildingmgr = msg.stBody.stLoginMapBuildMgrRsp.stMapBuildingMgr;
        // The same list instance is kept here and given to BuildingSys.
        this.MapBuildingList = mapbuildingmgr.astMapBuildingList;
        TCoreSystem<BuildingSys>.Instance.InitSys(mapbuildingmgr.astMapBuildingList);

    }


    #endregion

    #region BuildingMake

    public List<BuildingMakeInfo> BuildingMakeInfoList { get; private set; }
    public Dictionary<int, BuildingMakeInfo> BuildingMakeInfoDict { get; private set; }

    void OnLoginBuildingMakeInfoMgrResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }
        BuildingMakeInfoMgr infoMgr = msg.stBody.stLoginBuildingMakeInfoMgrRsp.stBuildingMakeInfoMgr;

        this.BuildingMakeInfoList = infoMgr.astBuildingMakeInfoList;

        // The dictionary is rebuilt on each response. Dictionary.Add throws ArgumentException if
        // two entries share an iUidBuilding.
        this.BuildingMakeInfoDict = new Dictionary<int, BuildingMakeInfo>();

        foreach (var buildingMakeInfo in this.BuildingMakeInfoList)
        {
            this.BuildingMakeInfoDict.Add(buildingMakeInfo.iUidBuilding, buildingMakeInfo);
        }

        // The same list is given to both the equipment factory and the resource output systems.
        var goList = this.BuildingMakeInfoList;
        TCoreSystem<EquipmentFactorySys>.Instance.InitData(goList);
        TCoreSystem<ResOutputSys>.Instance.InitWithData(goList);

    }



    #endregion

    #region BackPacket

    public List<GoodInfo> GoodInfoList { get; private set; }

    void OnLoginBackPacketMgrResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }

        BackPacketMgr backPacketMgr = msg.stBody.stLoginBackpacketMgrRsp.stBackPacketMgr;

        this.GoodInfoList = backPacketMgr.astObjGoodList;

        // Equipment objects are built from the goods list before the bag system gets the same
        // list.
        InitEquipData(backPacketMgr.astObjGoodList);

        TCoreSystem<BagSys>.Instance.InitBagSys(backPacketMgr.astObjGoodList);


    }

    void InitEquipData(List<GoodInfo> goodsList)
    {
        // A null list is only logged, and no equipment is created.
        if (goodsList == null)
        {
            Debug.LogError("backpacket list is null");
            return;
        }

        foreach (var goodInfo in goodsList)
        {
            var goodType = goodInfo.GetGoodType();
            // Only goods of equipment type become UserEquipment, and one is stored only when
            // InitWithData reports success.
            if (goodType == GoodInfo_Ext.GoodType.Equipment)
            {
                UserEquipment itemEquip = TCoreSystem<EquipmentSys>.Instance.CreateEquip();
                if(itemEquip.InitWithData(goodInfo))
                {
                    TCoreSystem<EquipmentSys>.Instance.StoreUserEquipment(itemEquip);
                }
            }
        }
    }

    #endregion

    #region Equipment Making

    public List<EquipMakeInfo> EquipMakeInfoList { get; private set; }

    void OnLoginEquipMakeInfoMgrResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }
        EquipMakeInfoMgr equipMakeInfoMgr = msg.stBody.stLoginEquipMakeinfoMgrRsp.stEquipMakeInfoMgr;

        RefreshEquipMakeInfos(equipMakeInfoMgr.astEquipMakeInfoList);
    }
    public Dictionary<int, EquipMakeInfo> EquipMakeInfoDict { get; private set; }

    /// <summary>
    /// Replaces both the list and the dictionary keyed by iCfgIDEquip. Add throws if two items
    /// share that ID.
    /// </summary>
    public void RefreshEquipMakeInfos(List<EquipMakeInfo> list)
    {
        this.EquipMakeInfoList = list;
        EquipMakeInfoDict = new Dictionary<int, EquipMakeInfo>();
        foreach (var item in EquipMakeInfoList)
        {
            EquipMakeInfoDict.Add(item.iCfgIDEquip, item);
        }
    }

    #endregion

    #region Hero

    void OnLoginHeroInfo(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }
        
        // HeroSys receives the raw result and message and reads the hero data itself.
        TCoreSystem<HeroSys>.Instance.InitHeroSys(result, msg);
        
    }

    #endregion

    #region Troop

    void OnLoginTroopsMgrResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }

        TroopsMgr mgr = msg.stBody.stLoginTroopsMgrRsp.stTroopsMgr;

        // The whole troops payload is passed on as is.
        TCoreSystem<TroopSys>.Instance.InitWithData(mgr);
        
    }


    

    #endregion

    #region Order

    void OnLoginOrderListResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }
        var body = msg.stBody.stLoginOrderListRsp;
        List<OrderUnit> orderList = body.astOrderList;
        var refreshTime_counter = body.uiNextRefreshTime;
        var orderTime_counter = body.uiNextNewOrderTime;
        var submitTime_counter = body.uiNextSubmitTime;
        // The three timers are passed in the order new-order, refresh, submit, which is not the
        // order they are read above.
        TCoreSystem<OrderSystem>.Instance.InitWithData(orderList, orderTime_counter, refreshTime_counter, submitTime_counter);
    }

    #endregion

    #region Demands

    void OnLoginDemandsListResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }
        var body = msg.stBody.stLoginDemandListRsp;
        List<DemandUnit> demandsList = body.astDemandList;
        var updateTime_counter = body.uiNextUpdateTime;
        // The demand list and its next-update timer go to DemandSystem together.
        TCoreSystem<DemandSystem>.Instance.InitWithData(demandsList, updateTime_counter);
    }
    #endregion

    void OnLoginEnterGameResponse(CSMsgResult result, CSMsg msg)
    {
        if (!HandleError(result, msg))
        {
            return;
        }
        //这里表示从服务器获得的数据已经准备好了


        isNetDataReady = true;


    }

    public void Reset() {
        // Clears only the readiness flag. Stored login data is kept.
        isNetDataReady = false;
    }

    #region Utils
    bool HandleError(CSMsgResult result, CSMsg msg)
    {
        // Any code other than success is logged and makes the caller drop the message.
        if(result != CSMsgResult.ECode_Success) {
            Debug.LogError("Error Type:" + result);
            return false;
        }
        return true;
    }
    #endregion

}

partial class GameDataMgr
{
    /// <summary>
    /// Starts four table loads. Each callback fills a list and its ID-keyed dictionary, so the cfg_
    /// fields stay null until the loader invokes that callback.
    /// </summary>
    public void PreLoadConfigData()
    {
        TCoreSystem<TableLoader>.Instance.LoadTable<ResEquipmentList>(
            (table, err) =>
            {
                var list = table as ResEquipmentList;
                this.cfg_equipList = list.list;

                this.cfg_equipDict = GetFilledDict<ResEquipment>(list.list);

            });

        TCoreSystem<TableLoader>.Instance.LoadTable<ResBuildingShopList>(
           (table, err) =>
           {
               var list = table as ResBuildingShopList;
               this.cfg_buildingList = list.list;

               this.cfg_buildingDict = GetFilledDict<ResBuildingShop>(list.list);

           });


        TCoreSystem<TableLoader>.Instance.LoadTable<ResEquipmentFactoryUpgradeCfgList>(
          (table, err) =>
          {
              var list = table as ResEquipmentFactoryUpgradeCfgList;
              this.cfg_equipmentFactoryUpgradeList = list.list;

              this.cfg_equipmentFactoryUpgradeDict = GetFilledDict<ResEquipmentFactoryUpgradeCfg>(list.list);

          });


        TCoreSystem<TableLoader>.Instance.LoadTable<ResEquiptypeList>(
            (table, err) =>
            {
                var list = table as ResEquiptypeList;
                this.cfg_equipmentTypesList = list.list;

                this.cfg_equipmentTypesDict = GetFilledDict<ResEquiptype>(list.list);

            });
    }


    /// <summary>
    /// Rows keyed by their ID.
    /// </summary>
    private static Dictionary<int, T> GetFilledDict<T>(List<T> list)
    {
        var dict = new Dictionary<int, T>();
        // T needs a readable property named ID whose value unboxes to int. Rows with a repeated ID
        // overwrite earlier ones: IDs 3, 7, 3 give two entries, and key 3 holds the third row.
        var idProperty = typeof(T).GetProperty("ID");
        foreach (var row in list)
        {
            dict[(int)idProperty.GetValue(row, null)] = row;
        }
        return dict;
    }

    /// <summary>
    /// Filled by PreLoadConfigData's callbacks. Each list keeps the table's row order, and each
    /// dictionary indexes the same rows by ID.
    /// </summary>
    public List<ResEquipment> cfg_equipList;
    public Dictionary<int, ResEquipment> cfg_equipDict;


    public List<ResBuildingShop> cfg_buildingList;
    public Dictionary<int, ResBuildingShop> cfg_buildingDict;


    public List<ResEquipmentFactoryUpgradeCfg> cfg_equipmentFactoryUpgradeList;
    public Dictionary<int, ResEquipmentFactoryUpgradeCfg> cfg_equipmentFactoryUpgradeDict;


    public List<ResEquiptype> cfg_equipmentTypesList;
    public Dictionary<int, ResEquiptype> cfg_equipmentTypesDict;
}
