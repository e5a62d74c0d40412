using System;
using System.Collections.Generic;

/// <summary>
/// The registry of the game's mediators: one of each type, made when it is first opened.
/// </summary>
public class Facade
{
    private static Facade instance;
    private readonly Dictionary<Type, object> mediators = new Dictionary<Type, object>();

    public static Facade GetInstance()
    {
        return instance ?? (instance = new Facade());
    }

    /// <summary>
    /// The mediator of that type, null while it is not open.
    /// </summary>
    public object getMediatorByType(Type type)
    {
        object mediator;
        mediators.TryGetValue(type, out mediator);
        return mediator;
    }

    /// <summary>
    /// Opens the mediator of that type (made the first time).
    /// </summary>
    public T OpenMediator<T>() where T : new()
    {
        object mediator;
        if (!mediators.TryGetValue(typeof(T), out mediator))
        {
            mediators[typeof(T)] = mediator = new T();
        }
        return (T)mediator;
    }
}
