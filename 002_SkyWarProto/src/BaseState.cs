/// <summary>
/// Transit checks that return a bool, given the state being left or entered, and the event that
/// caused it.
/// </summary>
public delegate bool StateEnterTransitDelegate(ActorState preState, IStateEvent evt);

public delegate bool StateLeaveTransitDelegate(ActorState nextState, IStateEvent evt);
