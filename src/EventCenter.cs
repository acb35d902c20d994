/*
 * Keeps one static delegate chain per game event, shared by all callers. AddListener appends
 * handlers to the chain, and Broadcast calls the whole chain with one argument.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

//游戏事件
public enum EGameEvent
{
    eGameEvent_StartUpdateCamera,
}

//事件中心：按事件id注册监听，广播时调用
public static class EventCenter
{
    private static Dictionary<EGameEvent, Delegate> m_eventTable = new Dictionary<EGameEvent, Delegate>();

    public static void AddListener<T>(EGameEvent eventType, Callback<T> handler)
    {
        Delegate d;
        m_eventTable.TryGetValue(eventType, out d);
        // A first handler is combined with null and so stands alone. If the event already holds a
        // Callback of another type, this cast throws InvalidCastException.
        m_eventTable[eventType] = (Callback<T>)d + handler;
    }

    public static void Broadcast<T>(EGameEvent eventType, T arg1)
    {
        Delegate d;
        if (m_eventTable.TryGetValue(eventType, out d))
        {
            // For a different argument type, as gives null and nothing is called.
            Callback<T> callback = d as Callback<T>;
            if (callback != null)
            {
                callback(arg1);
            }
        }
    }
}
