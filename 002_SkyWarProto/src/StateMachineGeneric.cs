using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A finite state machine over enum states and events. Build it with In(state).On(evt).GoTo(...)
/// and AddGlobalTransition, then Initialize and Start. Fire leaves the current state (its exit
/// actions), then enters the target (its enter actions); the current state's own transition wins
/// over a global one, and an event with neither is refused: nothing changes. Before Start or after
/// Stop every event is refused. Start enters the initial state again each time it is called.
/// </summary>
public class StateMachine<TState, TEvent>
    where TState : IComparable
    where TEvent : IComparable
{
    private readonly Dictionary<TState, InnerState<TState, TEvent>> m_states = new Dictionary<TState, InnerState<TState, TEvent>>();
    private readonly Dictionary<TEvent, ITransition<TState, TEvent>> m_globalTransitions = new Dictionary<TEvent, ITransition<TState, TEvent>>();
    private IInnerState<TState, TEvent> m_initialState;
    private IInnerState<TState, TEvent> m_currentState;

    public bool IsStarted { get; private set; }

    public TState CurrentStateId
    {
        get { return m_currentState.StateId; }
    }

    public IState CurrentStateObject
    {
        get { return m_currentState == null ? null : m_currentState.AttachedState; }
    }

    public IInSyntax<TState, TEvent> In(TState state)
    {
        return GetState(state);
    }

    public void AddGlobalTransition(TEvent evt, TState target)
    {
        m_globalTransitions[evt] = new Transition<TState, TEvent>(evt, target);
    }

    /// <summary>
    /// Sets the state that Start enters; the machine is in it from now on, without its enter
    /// actions having run.
    /// </summary>
    public void Initialize(TState initialState)
    {
        m_initialState = GetState(initialState);
        m_currentState = m_initialState;
    }

    public void Start()
    {
        IsStarted = true;
        m_currentState = m_initialState;
        m_currentState.Enter();
    }

    /// <summary>
    /// Runs the current state's exit actions and refuses further events until the next Start.
    /// </summary>
    public void Stop()
    {
        if (!IsStarted)
        {
            return;
        }
        IsStarted = false;
        m_currentState.Exit();
    }

    /// <summary>
    /// Runs the current state's execute action and its attached state's Execute.
    /// </summary>
    public void Execute()
    {
        if (IsStarted)
        {
            m_currentState.Execute();
        }
    }

    public void Fire(TEvent evt)
    {
        Fire(evt, null);
    }

    /// <summary>
    /// The parameters go to the current state along with the event.
    /// </summary>
    public void Fire(TEvent evt, Hashtable parameters)
    {
        if (!IsStarted)
        {
            return;
        }
        TState target;
        TransitionResult<TState, TEvent> result = m_currentState.Fire(evt, parameters);
        ITransition<TState, TEvent> global;
        if (result.Fired)
        {
            target = result.NewState;
        }
        else if (m_globalTransitions.TryGetValue(evt, out global))
        {
            target = global.Target;
        }
        else
        {
            return;
        }

        m_currentState.Exit();
        // The new state is current before its enter actions run, so they may fire the next event.
        m_currentState = GetState(target);
        m_currentState.Enter();
    }

    private InnerState<TState, TEvent> GetState(TState state)
    {
        InnerState<TState, TEvent> inner;
        if (!m_states.TryGetValue(state, out inner))
        {
            inner = new InnerState<TState, TEvent>(state);
            m_states.Add(state, inner);
        }
        return inner;
    }
}
