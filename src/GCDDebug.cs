using System;
using UnityEngine;

/// <summary>
/// The game's log.
/// </summary>
public static class GCDDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
