using UnityEngine;
using System;
using System.Collections.Generic;
using GenericPool;

public abstract class ActorCreateParam
{	
	public int m_SerialID = 0;
	public int m_PrefabID;
	public int m_PosX;
	public int m_PosY;
	public object m_ActorData;
}

// IActorFactory is declared in IActorFactory.cs; this copy stays out of the build.
#if IACTORFACTORY_SECOND_COPY
public interface IActorFactory
{
	void Initialize();
	
	SceneActor CreateActor(ActorCreateParam param);
	
	ActorType GetSceneActorType();
	
	void ClearAll(bool cleanCache = false);
	
	// Update
	void Update();
	
	void GetActorList(ref List<SceneActor> actorList);
}
#endif

[AttributeUsage(AttributeTargets.Class)]
public class RegisterActoryFactoryAttribute: System.Attribute
{
	public System.Type m_Type;
	public RegisterActoryFactoryAttribute(System.Type type)
	{
		m_Type = type;
	}

}

public abstract partial class ActorFactory<T>: IActorFactory
	where T : SceneActor, new()
{
	SceneActor IActorFactory.CreateActor(ActorCreateParam param)
	{
		return CreateActor(param);
	}

	/// <summary>
	/// Takes an actor object from the pool (serial 0 gets a new client serial ID), lets the
	/// subclass set it up, indexes it, then gives it its prefab instance and raises the create
	/// event.
	/// </summary>
	public T CreateActor(ActorCreateParam param)
	{
		T actor = TypedActorPool.Get();
		// A pooled actor still holds the attributes of the one it was; the new one's are filled after it is made.
		actor.mActorAttribute.Clear();
		actor.m_SerialID = param.m_SerialID != 0 ? param.m_SerialID : ActorManager.GenerateSerialID();
		actor.m_CurrentPrefabID = param.m_PrefabID;
		OnCreateActor(actor, param);
		AddActor(actor);

		var extraParam = new ActorInstanceCallbackParamEx();
		extraParam.m_ActorSerialID = actor.m_SerialID;
		extraParam.m_AcotrData = param.m_ActorData;
		m_ActorInstancePool.CreateInstance(actor.GetSceneActorPrefabInfo(param.m_PrefabID).m_ResourcePath, _CreateActorInstanceCallback, extraParam);

		OnActorCreateEvent.Invoke(actor);
		return actor;
	}
	
	public static ActorFactory<T> Instance {
		get{
			return _instance;
		}
	}
	
	FastEvent<System.Action<SceneActor>> _OnActorCreateEvent = new FastEvent<System.Action<SceneActor>>();
	
	public FastEvent<System.Action<SceneActor>> OnActorCreateEvent {
		get{
			return _OnActorCreateEvent;
		}
	}
	
	FastEvent<System.Action<SceneActor>> _OnActorDestroyEvent = new FastEvent<System.Action<SceneActor>>();
	
	public FastEvent<System.Action<SceneActor>> OnActorDestroyEvent {
		get{
			return _OnActorDestroyEvent;
		}
	}
	
	static ActorFactory<T> _instance;

	protected Dictionary<int, T> m_DictActors = new Dictionary<int, T>();
	protected InstancePool<ActorInstance> m_ActorInstancePool = new InstancePool<ActorInstance>(); 

	const int MAX_ACTOR_POOL_LIMIT = 4096;
	const int MAX_ACTOR_POOL_CAPACITY = 128;
	
	void CreateActorRoot()
	{
		// The root survives scene loads and is named after the actor type.
		m_InstanceRoot = new GameObject();
		m_InstanceRoot.name = m_InstanceRootName;
		GameObject.DontDestroyOnLoad(m_InstanceRoot);
	}

	ObjectPool<T> m_TypedActorPool;
	ObjectPool<T> TypedActorPool {
		get {
			return m_TypedActorPool;
		}
		set {
			m_TypedActorPool = value;
		}
	}

	public void AddActor(T actor) 
	{
		ActorManager.Instance.AddActor(actor);

		// Serial 0 actors are not indexed, so GetActorByID cannot find them; ActorManager also
		// logs an error for them.
		if (actor.m_SerialID != 0)
		{
			// Dictionary.Add throws on a duplicate serial ID.
			m_DictActors.Add(actor.m_SerialID, actor);
		}
	}

	public T GetActorByID(int id)
	{
		T actor = null;
		m_DictActors.TryGetValue(id, out actor);
		return actor;
	}

	public void DestroyActor(int playerID)
	{
		var actor = GetActorByID(playerID);
		DestroyActorImpl(actor);
	}

	void DestroyActorImpl(T actor)
	{
		if(actor == null)
			return;
		
		// Steps run in order: unregister, notify, destroy event, subclass hook, release the
		// instance, unindex, then return the object to the pool for reuse.
		ActorManager.Instance.RemoveActor(actor);
		actor.NotifyDestory ();		

		if (OnActorDestroyEvent != null)
			OnActorDestroyEvent.Invoke(actor);

		OnDestroyActor(actor);

		if (actor.gameObject != null)
		{
			m_ActorInstancePool.DestroyInstance(actor.m_ActorInstance, _RecycleActorInstanceCallback, null);
			actor.m_ActorInstance = null;
		}

		m_DictActors.Remove(actor.m_SerialID);
		
		TypedActorPool.Store(actor);
	}

	public class ActorInstanceCallbackParamEx
	{
		public int m_ActorSerialID;
		public object m_AcotrData;
	}
	
	public void _CreateActorInstanceCallback(InstanceObject instanceObject, string error, string resourcePath, object param)
	{
		var instance = instanceObject as ActorInstance;
		var extraParam = param as ActorInstanceCallbackParamEx;
		// Instance loading calls back later, and the actor may have been destroyed meanwhile.
		var actor = GetActorByID(extraParam.m_ActorSerialID);
		if(instance == null)
		{
			Debug.LogError("Failed to create the actor instance.");
			return;
		}

		if(actor == null)
		{
			// The actor is already gone, so the fresh instance goes straight back to the pool.
			m_ActorInstancePool.DestroyInstance(instance, _RecycleActorInstanceCallback, null);
			return;
		}
		
		// A later load replaces the current instance, which is uninstanced and returned to the
		// pool first.
		if (actor.m_ActorInstance != null)
		{
			actor.NotifyUnInst();
			m_ActorInstancePool.DestroyInstance(actor.m_ActorInstance, _RecycleActorInstanceCallback, null);
			actor.m_ActorInstance = null;
		}
			
		actor.m_ActorInstance = instance;
		var go = actor.gameObject;

		// 移动控制器
		actor.m_ViewComponent.TryUpdatePos(false);

		go.transform.SetParent(m_InstanceRoot.transform, false);

		actor.NotifyInst(extraParam.m_AcotrData);
	}

	void _RecycleActorInstanceCallback(InstanceObject instanceObject, object param)
	{
		var actorInstance = instanceObject as ActorInstance;
		if (actorInstance.m_GameObject != null)
		{
			var actor_controller = actorInstance.m_GameObject.GetComponent<ActorController>();
			if (actor_controller != null)
			{
				actor_controller.OnActorRecycled();
			}
		}
	}

	public void Initialize()
	{
		_instance = this;
		CreateActorRoot();

		m_ActorInstancePool.Initialize("Recycled Actors", 100, 30.0f, 1.0f, 30.0f);
		// The pool holds up to 128 actors, with a limit of 4096.
		TypedActorPool = new ObjectPool<T>(MAX_ACTOR_POOL_CAPACITY, MAX_ACTOR_POOL_LIMIT, CreateActorCallback);  
	}

	static T CreateActorCallback()
	{
		var actor = new T();
		actor.Init();
		return actor;
	}

	public void UnInitialize()
	{
		ClearAll(false);
		
		m_ActorInstancePool.Clear(true);
	}

	public void ClearAll(bool cleanCache = false)
	{
		// Keys are copied first because DestroyActor removes entries, which would break
		// enumerating the live dictionary.
		var keys = new int[m_DictActors.Count];
		int index = 0;
		var enumer = m_DictActors.GetEnumerator();
		while (enumer.MoveNext())
		{
			keys[index] = enumer.Current.Key;
			++index;
		}

		for (var i = 0; i < keys.Length; ++i)
			DestroyActor(keys[i]);

		m_DictActors.Clear();

		if (cleanCache)
		{
			// Replacing the pool throws away all stored actor objects.
			m_TypedActorPool = new ObjectPool<T>(MAX_ACTOR_POOL_CAPACITY, MAX_ACTOR_POOL_LIMIT, CreateActorCallback);
			m_ActorInstancePool.Clear(true);
		}
	}

	public void ResetActorRoot()
	{
		if (m_InstanceRoot != null)
		{
			GameObject.Destroy(m_InstanceRoot);
		}

		CreateActorRoot();
	}
	
	GameObject m_InstanceRoot;
	string _InstanceRootName;
	public virtual string m_InstanceRootName {
		get {
			// The name is computed on first read from GetSceneActorType.
			if (string.IsNullOrEmpty(_InstanceRootName)) {
				_InstanceRootName = GetSceneActorType().ToString();
			}
			
			return _InstanceRootName;
		}
	}

	public abstract ActorType GetSceneActorType();

	//创建切勿继承, 子类可以继承 OnCreateActor方法.
	
    //销毁切勿继承,子类可以继承 OnDestroyActor方法. 同上
	
	protected virtual void OnCreateActor(T actor, ActorCreateParam param) {}
	protected virtual void OnDestroyActor(T actor) {}
	
	public virtual void Update()
	{
		// actor.Update must not add or remove actors here, or the enumerator throws.
		var enumer = m_DictActors.GetEnumerator();
		while (enumer.MoveNext())
		{
			var current = enumer.Current;
			var actor = current.Value;
			actor.Update();
		}
	}

	public virtual void GetActorList(ref List<SceneActor> actorList)
	{
		var it2 = m_DictActors.GetEnumerator();
		while (it2.MoveNext())
		{
			// Actors are appended; the list is not cleared first.
			actorList.Add(it2.Current.Value);
		}
		
	}
}
