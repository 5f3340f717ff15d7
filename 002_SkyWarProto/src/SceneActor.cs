using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every actor in a scene (buildings, heroes, world objects). The actor is a plain object
/// made of components; its factory gives it a GameObject instance (NotifyInst) and takes it back
/// (NotifyUnInst). Components talk to each other through component events.
/// </summary>
public abstract class SceneActor
{
    public int m_SerialID;
    public int m_CurrentPrefabID;
    public ActorAttribute mActorAttribute = new ActorAttribute();
    public ActorInstance m_ActorInstance;
    public ActorViewComponent m_ViewComponent;
    public ActorController m_ActorController;

    private List<ActorComponent> m_Components = new List<ActorComponent>();
    private Dictionary<Type, Action<IActorComponentEvent>> m_ComponentEvents = new Dictionary<Type, Action<IActorComponentEvent>>();
    private bool m_IsInst = false;

    /// <summary>
    /// Null while the actor has no instance.
    /// </summary>
    public GameObject gameObject
    {
        get { return m_ActorInstance != null ? m_ActorInstance.m_GameObject : null; }
    }

    public abstract ActorType GetSceneActorType();

    public abstract SceneActorPrefabInfo GetSceneActorPrefabInfo(int id);

    /// <summary>
    /// Adds the components the actor always has; runs once, when the factory makes the object.
    /// </summary>
    public virtual void RegisterActorComponent()
    {
    }

    public void Init()
    {
        RegisterActorComponent();
    }

    public virtual void Update()
    {
        for (int i = 0; i < m_Components.Count; i++)
        {
            if (m_Components[i].m_UpdateType == ActorComponent.UpdateType.Normal)
                m_Components[i].Update();
        }
    }

    public void AddActorComponent<T>(T comp) where T : ActorComponent
    {
        comp.m_OwnerActor = this;
        m_Components.Add(comp);
        if (comp is ActorViewComponent)
            m_ViewComponent = comp as ActorViewComponent;
        comp.Initialize();
        // A component added to an actor that already has its instance catches up at once.
        if (m_IsInst)
        {
            comp.OnActorWillInst(this);
            comp.OnActorInst(this);
            comp.OnActorDidInst(this);
        }
    }

    /// <summary>
    /// The first component that is a T (a subclass counts).
    /// </summary>
    public T GetActorComponent<T>() where T : class
    {
        for (int i = 0; i < m_Components.Count; i++)
        {
            T comp = m_Components[i] as T;
            if (comp != null)
                return comp;
        }
        return null;
    }

    public void RemoveActorComponent<T>() where T : ActorComponent
    {
        T comp = GetActorComponent<T>();
        if (comp == null)
            return;
        if (m_IsInst)
            comp.OnActorUnInst(this);
        comp.UnInitialize();
        m_Components.Remove(comp);
        if (m_ViewComponent == comp)
            m_ViewComponent = null;
    }

    /// <summary>
    /// Handlers are kept per event class; an event reaches the handlers of its own class.
    /// </summary>
    public void RegisterComponentEvent<T>(Action<IActorComponentEvent> handler) where T : IActorComponentEvent
    {
        Action<IActorComponentEvent> handlers;
        m_ComponentEvents.TryGetValue(typeof(T), out handlers);
        m_ComponentEvents[typeof(T)] = handlers + handler;
    }

    public void UnRegisterComponentEvent<T>(Action<IActorComponentEvent> handler) where T : IActorComponentEvent
    {
        Action<IActorComponentEvent> handlers;
        if (m_ComponentEvents.TryGetValue(typeof(T), out handlers))
            m_ComponentEvents[typeof(T)] = handlers - handler;
    }

    public void SendActorComponentEvent(IActorComponentEvent evt)
    {
        Action<IActorComponentEvent> handlers;
        if (m_ComponentEvents.TryGetValue(evt.GetType(), out handlers) && handlers != null)
            handlers(evt);
    }

    /// <summary>
    /// The instance is set (m_ActorInstance); its ActorController, if any, is attached, then every
    /// component gets OnActorWillInst, then OnActorInst, then OnActorDidInst.
    /// </summary>
    public virtual void NotifyInst(object actor_data)
    {
        m_IsInst = true;
        m_ActorController = gameObject.GetComponent<ActorController>();
        if (m_ActorController != null)
            m_ActorController.AttachActor(this);

        var comps = m_Components.ToArray();
        for (int i = 0; i < comps.Length; i++)
            comps[i].OnActorWillInst(this);
        for (int i = 0; i < comps.Length; i++)
            comps[i].OnActorInst(this);
        for (int i = 0; i < comps.Length; i++)
            comps[i].OnActorDidInst(this);
    }

    public virtual void NotifyUnInst()
    {
        m_IsInst = false;
        var comps = m_Components.ToArray();
        for (int i = 0; i < comps.Length; i++)
            comps[i].OnActorUnInst(this);
        if (m_ActorController != null)
            m_ActorController.DetachActor();
        m_ActorController = null;
    }

    /// <summary>
    /// Called by the factory before it takes the instance back.
    /// </summary>
    public void NotifyDestory()
    {
        if (m_IsInst)
            NotifyUnInst();
    }

    /// <summary>
    /// The guide effect is the node under the actor's instance; it shows while active.
    /// </summary>
    public void AddGuideEffect(SceneActor actor, Transform node)
    {
        if (node != null)
            node.gameObject.SetActive(true);
    }

    public void RemoveGuideEffect(SceneActor actor, Transform node)
    {
        if (node != null)
            node.gameObject.SetActive(false);
    }
}
