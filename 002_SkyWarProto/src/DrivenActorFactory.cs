/*
 * Builds scene actors from server data and lets the server-data layer find and remove them by id.
 * A subclass gives the creation parameters; Create then makes the actor and copies every integer
 * and string property from the iterator into its attributes. Lookup, existence checks and removal
 * forward to the base factory's actor registry. Models can be made only through the iterator
 * overload of Create; the id-only Create and Add throw.
 */
using System;
using System.Collections.Generic;

public abstract class DrivenActorFactory<T> : ActorFactory<T>, IDrivenActorMgr , IDrivenDataMgr where T:SceneActor, IServerDrivenDataModel, new()
{
    /// <summary>
    /// 获取创建参数
    /// </summary>
    /// <param name="id"></param>
    /// <param name="propIterator"></param>
    /// <returns></returns>
    protected abstract ActorCreateParam GetCreateParam(int id, IServerDrivenDataPropsIterator propIterator);

    public void Update(IServerDrivenDataModel obj)
    {
    }

    public void Clear()
    {
    }

    #region IServerDrivenActorFactory

    /// <summary>
    /// Attributes are filled only after CreateActor returns, so they go onto the actor object that
    /// Create hands back.
    /// </summary>
    public virtual SceneActor Create(int id, IServerDrivenDataPropsIterator propIterator)
    {
        ActorCreateParam param = GetCreateParam(id, propIterator);
        T t = CreateActor(param);
        FillAttributes(t, propIterator);
        return t;
    }

    private void FillAttributes(SceneActor actor, IServerDrivenDataPropsIterator propIterator)
    {
        ActorAttribute attr = actor.mActorAttribute;
        IEnumerator<KeyValuePair<int, int>> intIterator = propIterator.GetIntValIterator();
        while (intIterator.MoveNext())
        {
            int key = intIterator.Current.Key;
            int val = intIterator.Current.Value;
            // Each server property is written by its integer key, integers first and strings
            // second, always with the flag set to true.
            attr.SetIntAttribute(key, val, true);
        }

        IEnumerator<KeyValuePair<int, string>> strIterator = propIterator.GetStringValIterator();
        while (strIterator.MoveNext())
        {
            int key = strIterator.Current.Key;
            string val = strIterator.Current.Value;
            attr.SetStringAttribute(key, val, true);
        }
    }

    /// <summary>
    /// Creating a model from an id alone is not supported here; actors need the property data given
    /// to the other overload.
    /// </summary>
    public IServerDrivenDataModel Create(int seriaId)
    {
        throw new NotSupportedException();
    }

    public IServerDrivenDataModel Get(int seriaId)
    {
        return GetActorByID(seriaId);
    }

    public bool IsExist(int seriaId)
    {
        // A model exists exactly when the base factory's registry returns a non-null actor for
        // this id.
        IServerDrivenDataModel data = Get(seriaId);
        return data != null;
    }

    public void Add(IServerDrivenDataModel obj)
    {
        throw new NotSupportedException();
    }

    public void Remove(int seriaId)
    {
        DestroyActor(seriaId);
    }
    #endregion
}
