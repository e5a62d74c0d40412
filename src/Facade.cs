using System;
using System.Collections.Generic;

/// <summary>
/// The registry of the game's mediators: one of each type, made when first asked for.
/// </summary>
public class Facade
{
    private static Facade instance;
    private readonly Dictionary<Type, object> mediators = new Dictionary<Type, object>();

    public static Facade GetInstance()
    {
        return instance ?? (instance = new Facade());
    }

    public object getMediatorByType(Type type)
    {
        object mediator;
        if (!mediators.TryGetValue(type, out mediator))
        {
            mediators[type] = mediator = Activator.CreateInstance(type);
        }
        return mediator;
    }
}
