using System;
using System.Collections.Generic;

/// <summary>
/// Game events by type: Publish(evt) calls every listener added for evt's type, in the order they
/// were added. A listener removed during a publish still hears that publish; one added during it
/// does not.
/// </summary>
public class EventSys : TCoreSystem<EventSys>
{
    private readonly Dictionary<Type, List<Delegate>> m_listeners = new Dictionary<Type, List<Delegate>>();

    public void AddListener<T>(Action<T> listener)
    {
        List<Delegate> list;
        if (!m_listeners.TryGetValue(typeof(T), out list))
        {
            list = new List<Delegate>();
            m_listeners.Add(typeof(T), list);
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void RemoveListener<T>(Action<T> listener)
    {
        List<Delegate> list;
        if (m_listeners.TryGetValue(typeof(T), out list))
        {
            list.Remove(listener);
        }
    }

    public void Publish<T>(T evt)
    {
        List<Delegate> list;
        if (!m_listeners.TryGetValue(typeof(T), out list) || list.Count == 0)
        {
            return;
        }
        Delegate[] listeners = list.ToArray();
        for (int i = 0; i < listeners.Length; i++)
        {
            ((Action<T>)listeners[i])(evt);
        }
    }
}
