/*
 * Keyed store for the server-driven data objects of one type. The non-generic base owns the id
 * dictionary, rejects duplicate ids and calls each object's OnAdd and OnRemove. The generic
 * subclass mirrors the entries in a list, raises add, update and remove events, and takes objects
 * from and returns them to the shared object pool. Objects are made with Create, filled, then
 * passed to Add; Remove(T) both removes and releases.
 */
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

public abstract class DrivenDataMgr : IDrivenDataMgr
{
    protected abstract IServerDrivenDataModel CreateInternal(int seriaId);


    /// <summary>
    /// Keyed by each object's Id, which must be set before Add.
    /// </summary>
    Dictionary<int, IServerDrivenDataModel> m_dict = new Dictionary<int, IServerDrivenDataModel>();

    protected DrivenDataMgr()
    {
        
    }

    IServerDrivenDataModel IDrivenDataMgr.Create(int seriaId)
    {
        return CreateInternal(seriaId);
    }

    IServerDrivenDataModel IDrivenDataMgr.Get(int seriaId)
    {
        IServerDrivenDataModel obj = null;
        // A missing id logs an error and yields null.
        m_dict.TryGetValue(seriaId, out obj);
        if(obj == null)
        {
            Debug.LogError("cannot find obj with id:" + seriaId);
        }
        return obj;
    }

    public bool IsExist(int seriaId)
    {
        return m_dict.ContainsKey(seriaId);
    }

    public void Add(IServerDrivenDataModel obj)
    {
        // A repeated id is logged and ignored, so the first object stays.
        if(m_dict.ContainsKey(obj.Id))
        {
            Debug.LogError("data obj existed in dict, id:" + obj.Id);
            return;
        }

        m_dict.Add(obj.Id, obj);
        OnAdded(obj);
    }

    /// <summary>
    /// Only raises the update hooks; the stored object itself is not replaced.
    /// </summary>
    public void Update(IServerDrivenDataModel obj)
    {
        OnUpdated(obj);
    }

    protected virtual void OnUpdated(IServerDrivenDataModel obj)
    {

    }

    /// <summary>
    /// Drops entries without calling OnRemove or releasing them to the pool.
    /// </summary>
    public virtual void Clear()
    {
        m_dict.Clear();
    }

    public void Remove(int seriaId)
    {
        IServerDrivenDataModel obj = null;
        m_dict.TryGetValue(seriaId, out obj);
        if (obj != null)
        {
            // OnRemoved runs while the entry is still in the dictionary.
            OnRemoved(obj);
            m_dict.Remove(seriaId);
        }
    }

    protected virtual void OnAdded(IServerDrivenDataModel obj)
    {
        obj.OnAdd();
    }

    protected virtual void OnRemoved(IServerDrivenDataModel obj)
    {
        obj.OnRemove();
    }
}

public abstract class DrivenDataMgr<T> : DrivenDataMgr where T : class, IServerDrivenDataModel
{
    public delegate void OnAddDataHandler(T data);
    public delegate void OnRemoveDataHandler(T data);

    public event OnAddDataHandler onAddData;

    public event OnAddDataHandler onRemoveData;

    public event OnAddDataHandler onUpdateData;

    /// <summary>
    /// Holds the same objects as the dictionary, in insertion order. OnAdded, OnRemoved and Clear
    /// keep it in step.
    /// </summary>
    public List<T> m_list = new List<T>();

    protected DrivenDataMgr()
    {
        
    }

    protected override IServerDrivenDataModel CreateInternal(int seriaId)
    {
        return Create(seriaId);
    }

    public T Get(int seriaId)
    {
        // A miss returns null, and an object of another type is logged and also returns null.
        IServerDrivenDataModel obj = ((IDrivenDataMgr)this).Get(seriaId);
        if (obj == null)
        {
            Debug.LogError("cannot find obj with id:" + seriaId);
            return null;
        }
        T t = (obj as T);
        if(t == null)
        {
            Debug.LogError("o is null after cast type:" + seriaId);
        }
        return t;
    }

    public void Add(T obj)
    {
        base.Add(obj);
    }

    public void Remove(T obj)
    {
        // The object is released to the pool even if its id was not stored.
        Remove(obj.Id);
        Release(obj);
    }

    public List<T> GetList(bool clone = true)
    {
        if (clone)
        {
            // By default a GameUtils.Clone copy is returned. Passing false gives the live list
            // that Add and Remove change.
            return GameUtils.Clone(m_list);
        }
        else
        {
            return m_list;
        }
    }

    public override void Clear()
    {
        base.Clear();
        m_list.Clear();
    }

    public T Create(int seriaId)
    {
        // Only the Id is set here; the caller fills the rest.
        T newObj = GenericPool.PoolManager.Instance.GetObject<T>();
        newObj.Id = seriaId;
        return newObj;
    }

    void Release(IServerDrivenDataModel data)
    {
        GenericPool.PoolManager.Instance.ReturnObject(data);
    }

    protected override void OnAdded(IServerDrivenDataModel obj)
    {
        base.OnAdded(obj);

        T t = obj as T;

        m_list.Add(t);

        if(onAddData != null)
        {
            onAddData(t);
        }
    }

    protected override void OnUpdated(IServerDrivenDataModel obj)
    {
        base.OnUpdated(obj);

        T t = obj as T;

        if(onUpdateData != null)
        {
            onUpdateData(t);
        }
    }

    protected override void OnRemoved(IServerDrivenDataModel obj)
    {
        base.OnRemoved(obj);

        T t = obj as T;
        m_list.Remove(t);

        if (onRemoveData != null)
        {
            onRemoveData(t);
        }
    }
}
