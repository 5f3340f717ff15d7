/// <summary>
/// Base for building state objects: keeps the actor given at construction, and on Enter asks the
/// actor's BuildingViewComponent to switch effects to the FSM's current state when an FSM component
/// exists.
/// </summary>
public abstract class BaseActorState : IState
{
    private SceneActor _actor;

    public BaseActorState(SceneActor actor)
    {
        _actor = actor;
    }

    public SceneActor Actor
    {
        get { return _actor; }
    }

    public virtual void Enter()
    {
        // Setting VFX for different states
        BuildingFsmComponent fsm = Actor.GetActorComponent<BuildingFsmComponent>();
        if (fsm != null) {
            Actor.GetActorComponent<BuildingViewComponent>().SetFxToState(fsm.CurrentState);
        }
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {

    }
}
