/*
 * Routes server object updates to per-type data managers. Initialize listens for message 170 from
 * both the game and world-map servers, and registers by reflection every manager class marked with
 * RegisterDrivenDataMgrAttribute. Each update message lists property sets to apply and objects to
 * remove, each tagged with a type id that selects the manager; unknown ids are logged and skipped.
 * Other systems fetch their manager with GetMgr after Initialize.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

[RegisterSystem(typeof(DrivenDataSystem))]
public class DrivenDataSystem : TCoreSystem<DrivenDataSystem>, IInitializeable
{
    /// <summary>
    /// One manager per data type id. It stays null until Initialize runs.
    /// </summary>
    Dictionary<int, IDrivenDataMgr> m_mgrDict;

    /// <summary>
    /// Reused for every actor creation; Set rebinds it to the current property list.
    /// </summary>
    ServerDrivenDataPropsIterator m_propIterator = new ServerDrivenDataPropsIterator();

    public void Initialize()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(170, OnUpdateObjectMsgReceived, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(170, OnUpdateObjectMsgReceived, NetConnectionType.WorldMapServer);

        m_mgrDict = new Dictionary<int, IDrivenDataMgr>();

        _AutoRegisterMgrs();
    }

    void _AutoRegisterMgrs()
    {
        // Scans one assembly only, so manager types elsewhere are never registered.
        Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
        Type[] types = assembly.GetTypes();
        for (int i = 0; i < types.Length; i++)
        {
            Type t = types[i];
            // The interface is matched by name, then the attribute decides registration: a type
            // with the interface but no attribute is skipped.
            if (t.GetInterface("IDrivenDataMgr") == null)
            {
                continue;
            }

            RegisterDrivenDataMgrAttribute att = Attribute.GetCustomAttribute(t, typeof(RegisterDrivenDataMgrAttribute)) as RegisterDrivenDataMgrAttribute;
            if (att == null)
            {
                continue;
            }

            // Requires a public parameterless constructor; the attribute's id becomes the
            // registration key.
            IDrivenDataMgr obj = Activator.CreateInstance(t) as IDrivenDataMgr;
            RegisterDataMgr(att.Id, obj);
        }
    }

    public void UnInitialize()
    {
        
    }

    void OnUpdateObjectMsgReceived(CSMsgResult result, CSMsg msg)
    {
        ProcessDataUpdate(msg);
    }

    public void RegisterDataMgr(int dataTypeId, IDrivenDataMgr mgr)
    {
        // A second manager for the same id is logged and dropped, and the first one stays.
        if(m_mgrDict.ContainsKey(dataTypeId))
        {
            Debug.LogError("datamgr existed with id:" + dataTypeId);
            return;
        }

        m_mgrDict.Add(dataTypeId, mgr);
    }

    public void UnRegisterDataMgr(int datatypeId)
    {
        if(!m_mgrDict.ContainsKey(datatypeId))
        {
            Debug.LogError("remove datatypemgr not exist:" + datatypeId);
            return;
        }

        m_mgrDict.Remove(datatypeId);
    }

    void ProcessDataUpdate(CSMsg msg)
    {
        CSUpdateGameObjeRsp rsp = msg.stBody.stUpdateGameObjeRsp;

        List<GameObjInfo> updateList = rsp.astobjUpdate;
        List<GameObjRemoveInfo> removeList = rsp.astobjRemove;
        
        // Updates run before removals, so an object both updated and removed in one message ends
        // up removed.
        for (int i = 0; i < updateList.Count; ++i)
        {
            GameObjInfo objInfo = updateList[i];
            int dataTypeId = objInfo.ieGameObjType;
            
            IDrivenDataMgr mgr = GetMgr(dataTypeId);
            if (mgr == null)
            {
                Debug.LogError("[ADD/UPDATE] cannot find the driven data mgr width id:" + dataTypeId);
                continue;
            }

            int uid = objInfo.iUidObject;
            ProList proList = objInfo.stProList;
            // Known objects get the new values layered onto their existing attributes, then the
            // update listeners run.
            if (mgr.IsExist(uid))
            {                
                IServerDrivenDataModel localData = mgr.Get(uid);

                UpdateObj(localData, proList);

                mgr.Update(localData);
            }
            else
            {
                // Actor managers build their objects from the raw property list through the
                // iterator rather than through the attribute path.
                if(mgr is IDrivenActorMgr)
                {
                    Debug.Log("create world obj:" + uid);
                    IDrivenActorMgr actorMgr = mgr as IDrivenActorMgr;
                    m_propIterator.Set(proList);
                    actorMgr.Create(uid, m_propIterator);
                }
                else
                {
                    // For other types: a pooled object is created, its properties applied and
                    // fields derived through InitFromAttributes, and it is added only if IsValid
                    // accepts it.
                    IServerDrivenDataModel localData = mgr.Create(uid);

                    UpdateObj(localData, proList);

                    localData.InitFromAttributes();

					if (localData.IsValid()) {
						mgr.Add (localData);
					}
                }
            }
        }

        for(int i = 0; i < removeList.Count; ++i)
        {
            GameObjRemoveInfo removeInfo = removeList[i];
            int typeId = removeInfo.ieGameObjType;

            IDrivenDataMgr mgr = GetMgr(typeId);
            if(mgr == null)
            {
                Debug.LogError("[REMOVE] cannot find the driven data mgr width id:" + typeId);
                continue;
            }

            int uid = removeInfo.iUidObject;
            if(mgr.IsExist(uid))
            {
                // A uid missing from the manager is only logged.
                mgr.Remove(uid);
            }
            else
            {
                Debug.LogError("obj not exist, id:" + uid);
            }
        }
    }

    void UpdateObj(IServerDrivenDataModel localData, ProList propListObj)
    {
        // Only int and string properties are read; OnUpdateUint is not called from here.
        List<ProInt> intProps = propListObj.astProInt;
        List<ProString> strProps = propListObj.astProString;

        for (int n = 0; n < intProps.Count; ++n)
        {
            ProInt intprop = intProps[n];
            localData.OnUpdateInt(intprop.iIDPro, intprop.iValInt);
        }

        for (int n = 0; n < strProps.Count; ++n)
        {
            ProString strProp = strProps[n];
            localData.OnUpdateString(strProp.iIDPro, strProp.szValStr);
        }

        // Called once after all values are applied, so models can react to the whole set.
        localData.OnPropertyUpdated();
    }

    public IDrivenDataMgr GetMgr(int mgrId)
    {
        IDrivenDataMgr mgr = null;
        m_mgrDict.TryGetValue(mgrId, out mgr);
        // A missing id logs an error and returns null; IsMgrExist tests for a manager without
        // logging.
        if (mgr == null)
        {
            Debug.LogError("cannot find a mgr with id:" + mgrId);
        }
        return mgr;
    }

    public bool IsMgrExist(int mgrId)
    {
        return m_mgrDict.ContainsKey(mgrId);
    }

    public T GetMgr<T>(int mgrId) where T : class, IDrivenDataMgr
    {
        IDrivenDataMgr obj = GetMgr(mgrId);
        if(obj == null)
        {
            return null;
        }

        // A manager of a different type also yields null.
        T ret = obj as T;
        return ret;
    }

    
}

[AttributeUsage(AttributeTargets.Class)]
public class RegisterDrivenDataMgrAttribute : System.Attribute
{
    /// <summary>
    /// The data type id under which DrivenDataSystem registers the marked manager.
    /// </summary>
    public int Id;
    public RegisterDrivenDataMgrAttribute(int mgrId)
    {
        Id = mgrId;
    }
}
