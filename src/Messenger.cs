/*
 * Named events between game objects that do not know each other: listeners are kept by event name
 * and removed again by the same name and handler.
 */
using System;
using System.Collections.Generic;

public class Messenger
{
    private static Dictionary<string, Delegate> m_eventTable = new Dictionary<string, Delegate>();

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        Delegate d;
        m_eventTable.TryGetValue(eventType, out d);
        m_eventTable[eventType] = Delegate.Combine(d, handler);
    }

    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        Delegate d;
        if (!m_eventTable.TryGetValue(eventType, out d))
        {
            return;
        }
        d = Delegate.Remove(d, handler);
        if (d == null)
        {
            m_eventTable.Remove(eventType);
        }
        else
        {
            m_eventTable[eventType] = d;
        }
    }
}
