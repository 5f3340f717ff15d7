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
