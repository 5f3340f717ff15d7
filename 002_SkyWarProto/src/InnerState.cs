/*
 * Holds one state's event-to-target table and its enter, execute and exit hooks, and also serves
 * as the fluent builder. On stores an event and returns this as IOnSyntax, and GoTo turns the
 * stored event into a transition. Fire only looks up where an event leads and runs no hook itself.
 * Each of Enter, Execute and Exit runs its Action first and then the attached IState.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One state of a StateMachine with its transitions, actions and attached state object; it is
/// also the fluent syntax that In(state) returns. On(evt) remembers the event until GoTo names
/// its target.
/// </summary>
internal class InnerState<TState, TEvent> : IInnerState<TState, TEvent>, IInSyntax<TState, TEvent>, IOnSyntax<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    private readonly Dictionary<TEvent, ITransition<TState, TEvent>> m_transitions = new Dictionary<TEvent, ITransition<TState, TEvent>>();
    /// <summary>
    /// Holds the event of the last On call until GoTo uses it. A GoTo with no On before it reuses
    /// the previous event, or default(TEvent) if On was never called.
    /// </summary>
    private TEvent m_pendingEvent;

    public TState StateId { get; private set; }

    public IState AttachedState { get; private set; }

    /// <summary>
    /// Only the setter is public, so hooks can be replaced from outside but only run through Enter,
    /// Execute and Exit.
    /// </summary>
    public Action ExecuteOnEnterAction { private get; set; }

    public Action ExecuteOnExitAction { private get; set; }

    public Action ExecuteAction { private get; set; }

    public InnerState(TState stateId)
    {
        StateId = stateId;
    }

    public TransitionResult<TState, TEvent> Fire(TEvent eventId, Hashtable parameters)
    {
        ITransition<TState, TEvent> transition;
        // An event with no transition gives a false result with default(TState) as the target.
        if (m_transitions.TryGetValue(eventId, out transition))
        {
            return new TransitionResult<TState, TEvent>(true, transition.Target);
        }
        return new TransitionResult<TState, TEvent>(false, default(TState));
    }

    public void AddTransition(ITransition<TState, TEvent> tr)
    {
        // There is one transition per event, so adding a second one for the same event replaces
        // the first.
        m_transitions[tr.EventId] = tr;
    }

    public void AttachStateObject(IState state)
    {
        AttachedState = state;
    }

    public void Enter()
    {
        if (ExecuteOnEnterAction != null)
        {
            ExecuteOnEnterAction();
        }
        if (AttachedState != null)
        {
            AttachedState.Enter();
        }
    }

    public void Execute()
    {
        if (ExecuteAction != null)
        {
            ExecuteAction();
        }
        if (AttachedState != null)
        {
            AttachedState.Execute();
        }
    }

    public void Exit()
    {
        // Exit keeps the same order as Enter: the action runs before the attached state's own
        // Exit.
        if (ExecuteOnExitAction != null)
        {
            ExecuteOnExitAction();
        }
        if (AttachedState != null)
        {
            AttachedState.Exit();
        }
    }

    public IInSyntax<TState, TEvent> ExecuteOnEnter(Action enterAction)
    {
        ExecuteOnEnterAction = enterAction;
        return this;
    }

    public IInSyntax<TState, TEvent> Execute(Action executeAction)
    {
        ExecuteAction = executeAction;
        return this;
    }

    public IInSyntax<TState, TEvent> ExecuteOnExit(Action exitAction)
    {
        ExecuteOnExitAction = exitAction;
        return this;
    }

    public IOnSyntax<TState, TEvent> On(TEvent evt)
    {
        m_pendingEvent = evt;
        return this;
    }

    public IInSyntax<TState, TEvent> Attach(IState attachedState)
    {
        AttachStateObject(attachedState);
        return this;
    }

    public IInSyntax<TState, TEvent> GoTo(TState state)
    {
        AddTransition(new Transition<TState, TEvent>(m_pendingEvent, state));
        return this;
    }
}
