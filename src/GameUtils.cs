using System;
using System.Collections.Generic;

/// <summary>
/// Typed message bus: each message type has its own handlers, called at once when it is raised.
/// </summary>
public static class GameUtils
{
    private static Dictionary<Type, Delegate> handlers;

    /// <summary>
    /// Makes the bus ready; handlers registered earlier stay.
    /// </summary>
    public static void EventHandlerIni()
    {
        if (handlers == null)
        {
            handlers = new Dictionary<Type, Delegate>();
        }
    }

    public static void AddHandler<T>(Action<T> handler)
    {
        handlers.TryGetValue(typeof(T), out var current);
        handlers[typeof(T)] = Delegate.Combine(current, handler);
    }

    public static void RemoveHandler<T>(Action<T> handler)
    {
        if (handlers.TryGetValue(typeof(T), out var current))
        {
            handlers[typeof(T)] = Delegate.Remove(current, handler);
        }
    }

    public static void RaiseMessage<T>(T message)
    {
        if (handlers.TryGetValue(typeof(T), out var current))
        {
            (current as Action<T>)?.Invoke(message);
        }
    }
}
