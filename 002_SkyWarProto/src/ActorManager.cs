using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;

// ActorType is declared in ActorType.cs (the members the code uses); this copy stays out of the build.
#if ACTORTYPE_SECOND_COPY
/// <summary>
/// Values are cast to int as factory keys, so only one factory may exist per type.
/// </summary>
public enum ActorType
{
    StartOfNullActor=0,
    Null,
    MainPlayer,
    Player,
    Portal,
    Npc,
    PickUp,
    Trigger,
    Monster,
    NoneMoveMonster,   
    Trap,
    ActiveBolckade,
    PassiveBolckade,
    NumberOfActor,
    EndOfNullActor
}
#endif

[RegisterSystem(typeof(ActorManager))]
public class ActorManager: TCoreSystem<ActorManager>, IInitializeable, IUpdateable
{
	bool m_IsInited = false;
    public ActorManager()
	{
	}
	
    protected Dictionary<Type, Dictionary<int, SceneActor> > m_type2ActorDictMap = new Dictionary<Type, Dictionary<int, SceneActor>>();
	protected Dictionary<int, IActorFactory > m_DictFactories = new Dictionary<int, IActorFactory>();
	
	public void Initialize()
	{
	    // Repeat calls do nothing until UnInitialize.
	    if(m_IsInited)
	        return;
	    m_IsInited = true;
	    

        //register factory
        Assembly asm = Assembly.GetCallingAssembly();
        foreach(Type type in asm.GetTypes())
        {
            var register = Attribute.GetCustomAttribute(type, typeof(RegisterActoryFactoryAttribute)) as RegisterActoryFactoryAttribute;
            if(register != null)
            {
                // m_Type must implement IActorFactory and have a parameterless constructor.
                // Otherwise the cast yields null and RegisterFactory throws.
                IActorFactory factory = Activator.CreateInstance(register.m_Type) as IActorFactory;
                RegisterFactory(factory);
            }
        }
        OnInitialize();      
	}
	
	void RegisterFactory(IActorFactory fac)
	{	
		fac.Initialize();
		// Add throws if two factories report the same actor type.
		m_DictFactories.Add((int)fac.GetSceneActorType(), fac);
	}
	
	public void UnInitialize()
	{
		OnUnInitialize();
        m_DictFactories.Clear();
        m_IsInited = false;
	}

    protected virtual void OnInitialize()
    {
    }

    protected virtual void OnUnInitialize()
    {
    }

	public void AddActor(SceneActor actor) 
	{
        // Actors are keyed by exact runtime type, so a lookup by a base type will not find them.
        AddActor(actor, actor.GetType());
	}

    public void AddActor(SceneActor actor, System.Type type)
    {
        if (actor.m_SerialID != 0)
        {
            Dictionary<int, SceneActor> actor_dict_map = null;
            if (!m_type2ActorDictMap.TryGetValue(type, out actor_dict_map))
            {
                actor_dict_map = new Dictionary<int, SceneActor>();
                m_type2ActorDictMap.Add(type, actor_dict_map);
            }
            // Add throws on a duplicate serial ID within one type.
            actor_dict_map.Add(actor.m_SerialID, actor);
        }
        else
        {
            Debug.LogError("m_SerialID should not be 0!");
        }
    }

    public void RemoveActor(SceneActor actor)
    {
        RemoveActor(actor, actor.GetType());
    }

    public void RemoveActor(SceneActor actor, System.Type type)
    {
        Dictionary<int, SceneActor> actor_dict_map = null;
        if (m_type2ActorDictMap.TryGetValue(type, out actor_dict_map))
        {
            actor_dict_map.Remove(actor.m_SerialID);
        }
    }

    public SceneActor GetActorByID(int id, System.Type type)
    {
        SceneActor actor = null;
        Dictionary<int, SceneActor> actor_dict_map = null;
        if (m_type2ActorDictMap.TryGetValue(type, out actor_dict_map))
        {
            actor_dict_map.TryGetValue(id, out actor);
        }
        else
            return null;
        return actor;
    }

	public T GetActorByID<T>(int id) where T : SceneActor
	{
        return GetActorByID(id, typeof(T)) as T;
	}

	public void GetActorList(ActorType type, ref List<SceneActor> actorList)
	{
		IActorFactory factory = null;
		m_DictFactories.TryGetValue((int) type, out factory);
		if (factory != null)
			factory.GetActorList(ref actorList);
	}
	
	public IActorFactory GetActorFactory(ActorType type)
	{
		IActorFactory factory = null;
		m_DictFactories.TryGetValue((int)type, out factory);
		return factory;
	}
	
	public void Update()
	{
        if (!m_IsInited)
            return;

		var enumer = m_DictFactories.GetEnumerator();
		while (enumer.MoveNext())
		{
			enumer.Current.Value.Update();
		}
	}
	
	static int m_StaticSerialID = 0;

	public static int GenerateSerialID()
    {
		// IDs count down from -1 (-1, -2, ...), so they are never 0. The counter is shared by
		// every actor type.
		return m_StaticSerialID = -- m_StaticSerialID;
	}  
	
	public void ClearAllActors(bool cleanCache = false)
	{
        // The map is emptied first, so the factories' RemoveActor calls find nothing left to
        // remove.
        m_type2ActorDictMap.Clear();
		
		var enumer = m_DictFactories.GetEnumerator();
		while (enumer.MoveNext())
		{
			enumer.Current.Value.ClearAll(cleanCache);
		}
	}
}
