/*
 * Holds the local player's role state. Level, experience, uid and name live in an attribute set
 * that InitRoleInfo and InitRoleName fill and that server notifications update. Initialize must
 * run first: it hooks the role data manager, the role update message and the attribute change
 * callback, and it creates the table of game systems that open at each level. When the level
 * attribute changes, the callback passes the change on to the level-up window, building tips,
 * analytics and the unlock and level events. Other getters combine troop, world and table data to
 * answer questions about power, protection and unlocks.
 */
using System.Collections.Generic;
using UnityEngine;
using SGame;

[RegisterSystem (typeof(RoleSys))]
public class RoleSys : TCoreSystem<RoleSys>, IInitializeable
{

    /// <summary>
    /// Every getter and the change callback read through this set, and the server update path
    /// writes into it.
    /// </summary>
    ActorAttribute m_attributes = new ActorAttribute ();
    RoleMgr m_roleMgr;
    /// <summary>
    /// Set when the role data manager adds a RoleAttr; while it is set, RoleName prefers its name
    /// over the attribute set.
    /// </summary>
    RoleAttr m_roleAttr;

    #region 开放系统

    /// <summary>
    /// Keyed by the exact unlock level from the open-function table; each list holds the systems
    /// that open at that level.
    /// </summary>
    Dictionary<int, List<GameSystemInfo>> m_gameSysOpenDict;

    #endregion

    public RoleSys ()
    {
    }

    /// <summary>
    /// A level missing from the level table is logged and treated as needing 100 experience.
    /// </summary>
    public int GetExpOfLevel (int level)
    {
        zenrelin.ResLevel levelConfig = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResLevelList> (level) as zenrelin.ResLevel;
        if (levelConfig == null) {
            Debug.LogError ("levelConfig is null");
            return 100;
        }

        return levelConfig.Experience;
    }

    public void Initialize ()
    {
        m_roleMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<RoleMgr> (DrivenDataMgrId.Role);
        m_roleMgr.onAddData += OnAddRoleAttr;

        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler ((uint)SkyWarProto.CSMsgID.CSMsgID_UpdateObjRoleNotif, OnUpdateRoleInfoNotif, NetConnectionType.GameServer);

        m_attributes.OnModifyIntAttributeEvent.RegisterHandler (OnIntAttributeChange);

        // init game system open
        #region 开放系统
        m_gameSysOpenDict = new Dictionary<int, List<GameSystemInfo>>();
        #endregion
    }

    void OnAddRoleAttr (RoleAttr r)
    {
        m_roleAttr = r;
    }


    public void InitRoleInfo (SkyWarProto.RoleInfo roleInfo)
    {
        int exp = roleInfo.iExp;
        int level = roleInfo.iLevel;
        uint uid = roleInfo.uiUid;

        ChangeNameTime = (int)roleInfo.uiChgNameTimes;

        m_attributes.SetIntAttribute (GameEnums.PublicIntProperty.EPRO_PUBLICINT_LEVEL, level);
        m_attributes.SetIntAttribute (GameEnums.PublicIntProperty.EPRO_PUBLICINT_EXP, exp);
        // The unsigned uid is cast to int, so a uid above int.MaxValue reads back negative through
        // RoleUID.
        m_attributes.SetIntAttribute (GameEnums.PublicIntProperty.EPRO_PUBLICINT_UID, (int)uid);

        // init game system open
        #region 开放系统
        List<zenrelin.ResOpenFunction> allGameUnlockedSys = TCoreSystem<TableLoader>.Instance.GetTableList<zenrelin.ResOpenFunctionList>() as List<zenrelin.ResOpenFunction>;
        if (allGameUnlockedSys != null)
        {
            for (int i = 0; i < allGameUnlockedSys.Count; ++i)
            {
                zenrelin.ResOpenFunction r = allGameUnlockedSys[i];
                GameSystemType type = (GameSystemType) r.ID;
                // The local level is overwritten with each row's unlock level; the role level has
                // already been stored above.
                level = r.Level;
                List<GameSystemInfo> list = null;
                if (!m_gameSysOpenDict.TryGetValue(level, out list))
                {
                    list = new List<GameSystemInfo>(5);
                    m_gameSysOpenDict.Add(level, list);
                }

                // Rows are appended, so calling InitRoleInfo again lists each system a second time
                // under its level. This also needs Initialize to have created the dictionary.
                GameSystemInfo gsi = new GameSystemInfo();
                gsi.Data = r;
                gsi.Type = type;
                list.Add(gsi);
            }
        }
        #endregion
    }

    public void InitRoleName (string name)
    {
        m_attributes.SetStringAttribute (GameEnums.PublicStringProperty.EPRO_PUBLICSTRING_NAME, name);
    }

    /// <summary>
    /// The head id is the config id of the troop hero with the highest CE, or 0 when there is no
    /// hero. It is sent to the world map server, and the refresh event is published at once without
    /// waiting for a reply.
    /// </summary>
    public void NotifyHeadChanged ()
    {
        Hero maxCEHero = TCoreSystem<TroopSys>.Instance.GetMaxCEHero ();

        SkyWarProto.CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg (SkyWarProto.CSMsgID.CSMsgID_ChangeHeadID_NW_C2S);
        SkyWarProto.CSBMChangeHeadIdNC2S rsp = msg.stBody.stBMChangeHeadIdNC2S;
        rsp.iHeadID = maxCEHero == null ? 0 : maxCEHero.m_id_cfg.ID;
        TCoreSystem<NetworkSys>.Instance.SendCSMsg (msg, NetConnectionType.WorldMapServer);

        Debug.Log ("set head id to:" + rsp.iHeadID);

        RefreshRoleHeadEvent refreshRoleHeadEvent = GameEvents.Get<RefreshRoleHeadEvent> ();
        TCoreSystem<EventSys>.Instance.Publish (refreshRoleHeadEvent);
    }

	/// <summary>
	/// propId is read as a server property id; only these three cases are matched, and any other id
	/// is ignored.
	/// </summary>
	private void OnIntAttributeChange (int propId, int oldVal, int newVal)
	{
        switch ((SkyWarProto.ENUMPROPERTY)propId)
        {
            case SkyWarProto.ENUMPROPERTY.EPRO_ROLE_COMPLETEGATEID:
                // Progress points one past the completed gate; for example, finishing gate 12 sets
                // progress to 13.
                TCoreSystem<PveLevelSys>.Instance.SetProgress(newVal + 1);
                break;

            case SkyWarProto.ENUMPROPERTY.EPRO_ROLE_LEVEL:
				// newVal is the new level. It is the analytics value and the level-up window's
				// argument, and building tips get both the old and the new level.
				AppsFlyerMgr.AFEvent (AppsFlyerEvent.levelup, newVal.ToString());

                TCoreSystem<UISys>.Instance.OpenWindow("Role/role_levelup_window", true, UILayer.Forground, newVal);

                TCoreSystem<BuildingSys>.Instance.UpdateBuildingTipInfoByRoleLevel(oldVal, newVal);

                GameSysUnlockEvent sysunlockEvent = GameEvents.Get<GameSysUnlockEvent>();
                TCoreSystem<EventSys>.Instance.Publish(sysunlockEvent);
                // 已修改角色等级,现在各个需要等级的地方或手动获取最新值,或订阅本事件
                RoleLevelUpdateEvent rlUpdateEvent = GameEvents.Get<RoleLevelUpdateEvent>();
                TCoreSystem<EventSys>.Instance.Publish(rlUpdateEvent);
                break;
                
            case SkyWarProto.ENUMPROPERTY.EPRO_ROLE_EXP:

                break;

        }
		
	}

    #region public api

    /// <summary>
    /// Returns only the systems whose unlock level equals level exactly, or null when none does, so
    /// callers need a null check.
    /// </summary>
    public List<GameSystemInfo> GetUnlockedGameSystems (int level)
    {
        List<GameSystemInfo> sysInfos = null;
        m_gameSysOpenDict.TryGetValue (level, out sysInfos);
        return sysInfos;
    }

    #endregion

    public void UnInitialize ()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler ((uint)SkyWarProto.CSMsgID.CSMsgID_UpdateObjRoleNotif, OnUpdateRoleInfoNotif, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Applies server property updates to the attribute set for the logged-in role only.
    /// </summary>
    private void OnUpdateRoleInfoNotif (CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        List<SkyWarProto.ProRole> protos = msg.stBody.stUpdateObjRoleRsp.astRoles;

        for (int i = 0; i < protos.Count; ++i) {
            SkyWarProto.ProRole role = protos [i];
            // Entries for other roles are skipped; every int and string property of the matching
            // role is copied in.
            if (role.iUidRole == TCoreSystem<GameDataMgr>.Instance.UID) {
                List<SkyWarProto.ProInt> intProList = role.stProList.astProInt;
                List<SkyWarProto.ProString> stringProList = role.stProList.astProString;

                for (int k = 0; k < intProList.Count; ++k) {
                    SkyWarProto.ProInt ipro = intProList [k];
                    m_attributes.SetIntAttribute (ipro.iIDPro, ipro.iValInt, true);
                }

                for (int l = 0; l < stringProList.Count; ++l) {
                    SkyWarProto.ProString spro = stringProList [l];
                    m_attributes.SetStringAttribute (spro.iIDPro, spro.szValStr, true);
                }
            }
        }

        // This event is published even when no entry matched the local uid.
        RoleInfoModifiedEvent e = GameEvents.Get<RoleInfoModifiedEvent> ();
        TCoreSystem<EventSys>.Instance.Publish (e);
    }

    #region public api

    public int RoleLevel {
        get {
            return m_attributes.GetIntAttribute (GameEnums.PublicIntProperty.EPRO_PUBLICINT_LEVEL);
        }
    }

    public string RoleName {
        get {
            if (m_roleAttr != null) {
                return m_roleAttr.roleName;
            } else {
                return m_attributes.GetStringAttribute (GameEnums.PublicStringProperty.EPRO_PUBLICSTRING_NAME);
            }
        }
    }

    public int RoleExp {
        get {
            return m_attributes.GetIntAttribute (GameEnums.PublicIntProperty.EPRO_PUBLICINT_EXP);
        }
    }

    public int RoleUID {
        get {
            return m_attributes.GetIntAttribute (GameEnums.PublicIntProperty.EPRO_PUBLICINT_UID);
        }
    }

    /// <summary>
    /// Sums GetTotalCE over all troops, giving 0 when there are none.
    /// </summary>
    public int GetPower ()
    {
        List<Troop> troops = TCoreSystem<TroopSys>.Instance.GetTroops ();
        if (troops == null || troops.Count == 0) {
            return 0;
        }

        int totalPower = 0;

        for (int i = 0; i < troops.Count; ++i) {
            Troop troop = troops [i];
            totalPower += troop.GetTotalCE ();
        }
        
        return totalPower;
    }

    public int ChangeNameTime { get; private set; }

    public void AddChangeNameTime ()
    {
        ++ChangeNameTime;
    }

    /// <summary>
    /// True whenever the player's city has a protection countdown object, whatever time it has
    /// left; MyCityInfo must be set.
    /// </summary>
    public bool IsInProtection {
        get {
            CityInfo myCity = TCoreSystem<WorldSys>.Instance.MyCityInfo;
            CountDown protectCoverCountDown = myCity.ProtectionCoverCountDown;
            if (protectCoverCountDown == null) {
                return false;
            } else {
                return true;
            }
        }
    }

    /// <summary>
    /// Looks the system up using its enum value as the table id, and a missing row means locked.
    /// The system is unlocked once the role level reaches the row's level; for example, row level
    /// 10 with role level 10 counts as unlocked.
    /// </summary>
    public bool IsGameSysUnlocked(GameSystemType type)
    {
        zenrelin.ResOpenFunction unlockRes = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResOpenFunctionList>((int)type) as zenrelin.ResOpenFunction;
        if (unlockRes == null)
            return false;

        Debug.Log("sysName:" + unlockRes.Function + ", unlock Lv:" + unlockRes.Level);

        if (unlockRes.Level <= RoleLevel)
            return true;
        else
            return false;
    }

    #endregion

    /// <summary>
    /// Dropping m_roleAttr makes RoleName fall back to the attribute set.
    /// </summary>
    public void Clear()
    {
        m_roleMgr.Clear();
        m_roleAttr = null;
    }

}

#region 开放系统
public class GameSystemInfo
{
    public zenrelin.ResOpenFunction Data;
    public GameSystemType Type;
}
#endregion

[RegisterDrivenDataMgr (DrivenDataMgrId.Role)]
public	class RoleMgr : DrivenDataMgr<RoleAttr>
{
}

public class RoleAttr : BaseDrivenDataModel
{
    #region public api
    public int UID { get; set; }
    public string roleName { get { return m_attributes.GetStringAttribute (GameEnums.PublicStringProperty.EPRO_PUBLICSTRING_NAME); } }
    #endregion

    /// <summary>
    /// UID mirrors the model's Id.
    /// </summary>
    public override void InitFromAttributes ()
    {
        UID = Id;
    }

    public void InitWithData(SkyWarProto.RoleInfo data)
    {
        
    }
}
