/*
 * Fluent syntax for building a state machine whose state and event ids are IComparable. IInSyntax
 * sets a state's enter, execute and exit actions or attaches an IState, and On names an event that
 * GoTo links to a target state. Each inner state holds its transitions and fires events into a
 * TransitionResult.
 */
using System;
using System.Collections;

public interface IState
{
    void Enter();

    void Execute();

    void Exit();
}

public interface IInSyntax<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    IInSyntax<TState, TEvent> ExecuteOnEnter(Action enterAction);

    IInSyntax<TState, TEvent> Execute(Action executeAction);

    IInSyntax<TState, TEvent> ExecuteOnExit(Action enterAction);

    IOnSyntax<TState, TEvent> On(TEvent evt);

    /// <summary>
    /// Attach ties an IState object to the state being defined.
    /// </summary>
    IInSyntax<TState, TEvent> Attach(IState attachedState);
}

public interface IOnSyntax<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    /// <summary>
    /// GoTo hands back IInSyntax, so more actions or On and GoTo pairs can follow.
    /// </summary>
    IInSyntax<TState, TEvent> GoTo(TState state);
}

internal interface IInnerState<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    TState StateId { get; }

    /// <summary>
    /// Takes the event id and a Hashtable of parameters, and reports the outcome as a
    /// TransitionResult.
    /// </summary>
    TransitionResult<TState, TEvent> Fire(TEvent eventId, Hashtable parameters);

    void AddTransition(ITransition<TState, TEvent> tr);

    void AttachStateObject(IState state);

    IState AttachedState { get; }

    Action ExecuteOnEnterAction { set; }

    Action ExecuteOnExitAction { set; }

    Action ExecuteAction { set; }

    void Enter();

    void Execute();

    void Exit();
}
