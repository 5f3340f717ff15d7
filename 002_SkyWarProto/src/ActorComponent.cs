using UnityEngine;

public interface IActorComponentEvent {}

/// <summary>
/// Default gives one shared instance per T, built on first read. Create gives a new one on every
/// call.
/// </summary>
public class TActorComponentEvent<T> : IActorComponentEvent
	where T : class, new()
{
	class Singleton {
		internal static readonly T Value = new T();
		Singleton() {}
	}
	
	public static T Default {
		get {
			return Singleton.Value;
		}
	}
	
	public static T Create {
		get {
			return new T();
		}
	}
}

public class ActorComponentToStateEvent :
	TActorComponentEvent<ActorComponentToStateEvent>
{
	public IStateEvent m_stateEvent;	

}

/// <summary>
/// A part of a SceneActor. The actor sets the owner before Initialize, and passes on the
/// instantiation of its GameObject in three steps (will, inst, did) and its release.
/// </summary>
public abstract class ActorComponent
{
	public enum UpdateType
	{
		NoUpdate,
		Normal,
	}

	protected internal SceneActor m_OwnerActor;

	public SceneActor GetOwner()
	{
		return m_OwnerActor;
	}

	/// <summary>
	/// Only Normal components get Update calls from their actor.
	/// </summary>
	public virtual UpdateType m_UpdateType
	{
		get { return UpdateType.NoUpdate; }
	}

	public virtual void Initialize() {}

	public virtual void UnInitialize() {}

	public virtual void Update() {}

	public virtual void OnActorWillInst(SceneActor actor) {}

	public virtual void OnActorInst(SceneActor actor) {}

	public virtual void OnActorDidInst(SceneActor actor) {}

	public virtual void OnActorUnInst(SceneActor actor) {}
}
