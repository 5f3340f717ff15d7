using System;

/// <summary>
/// An edge of a StateMachine: on EventId go to Target.
/// </summary>
public interface ITransition<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    TEvent EventId { get; }

    TState Target { get; }
}
