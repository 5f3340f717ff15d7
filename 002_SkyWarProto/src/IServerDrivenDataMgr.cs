/*
 * Managers of server-driven data models keyed by an int id, with create, get, existence check,
 * add, remove, update and clear. The actor variant also builds a SceneActor from an id and a
 * property iterator.
 */
using UnityEngine;

public interface IDrivenActorMgr : IDrivenDataMgr
{
    SceneActor Create(int id, IServerDrivenDataPropsIterator propIterator);
}

public interface IDrivenDataMgr
{
    IServerDrivenDataModel Create(int seriaId);

    IServerDrivenDataModel Get(int seriaId);

    bool IsExist(int seriaId);

    void Add(IServerDrivenDataModel obj);

    void Remove(int seriaId);

    void Update(IServerDrivenDataModel obj);

    void Clear();
}

public enum NativeDrivenDataSystemType
{
    Order = -100,
    Demand = -101,
    Building = -102
}
