/*
 * Immutable pair of an event id and a target state, both set once in the constructor.
 */
using System;

internal class Transition<TState, TEvent> : ITransition<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    public TEvent EventId { get; private set; }

    public TState Target { get; private set; }

    public Transition(TEvent eventId, TState target)
    {
        EventId = eventId;
        Target = target;
    }
}
