using System;
using System.Collections.Generic;

/// <summary>
/// A list of handlers of one delegate type. Invoke calls each handler registered at the time of
/// the call, so a handler may unregister itself while it runs.
/// </summary>
public class FastEvent<TDelegate> where TDelegate : Delegate
{
    private readonly List<TDelegate> m_handlers = new List<TDelegate>();

    /// <summary>
    /// A handler already registered is not added twice; null (MapObjectsLoader registers it for
    /// mines) adds nothing.
    /// </summary>
    public void RegisterHandler(TDelegate handler)
    {
        if (handler != null && !m_handlers.Contains(handler))
        {
            m_handlers.Add(handler);
        }
    }

    public void UnregisterHandler(TDelegate handler)
    {
        m_handlers.Remove(handler);
    }

    public void Invoke(params object[] args)
    {
        TDelegate[] handlers = m_handlers.ToArray();
        for (int i = 0; i < handlers.Length; i++)
        {
            handlers[i].DynamicInvoke(args);
        }
    }

    public void Clear()
    {
        m_handlers.Clear();
    }
}
