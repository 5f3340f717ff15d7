using HedgehogTeam.EasyTouch;
using UnityEngine;

/// <summary>
/// A scene operation state over its game context. A state may pick its own gesture handlers; the
/// base picks none (null), so the context's default handlers take the gesture.
/// </summary>
public class BaseGameState<TContext> : IState where TContext : BaseGameContext
{
    public BaseGameState(TContext context)
    {
        Context = context;
    }

    public TContext Context { get; private set; }

    public virtual ILongTapGestureHandler GetLongTapGestureHandler(Gesture gesture)
    {
        return null;
    }

    public virtual ITapGestureHandler GetTapGestureHandler(Gesture gesture, Camera camera)
    {
        return null;
    }

    public virtual void Enter()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {
    }
}
