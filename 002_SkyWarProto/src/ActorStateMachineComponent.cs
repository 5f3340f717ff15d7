/// <summary>
/// Component that runs an actor's state machine; ActorController looks it up when it attaches.
/// </summary>
public class ActorStateMachineComponent : ActorComponent
{
}
