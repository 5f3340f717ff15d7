using System;

/// <summary>
/// What a state answered to an event: Fired is false when it has no transition for it.
/// </summary>
public class TransitionResult<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    public bool Fired { get; private set; }

    public TState NewState { get; private set; }

    public TransitionResult(bool fired, TState newState)
    {
        Fired = fired;
        NewState = newState;
    }
}
