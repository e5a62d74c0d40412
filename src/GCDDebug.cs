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

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogException(System.Exception e)
    {
        Debug.LogException(e);
    }

    /// <summary>
    /// Logs the step when more than maxMs passed since timer, and restarts timer.
    /// </summary>
    public static void LogTime(string step, ref int timer, int maxMs)
    {
        int now = AldaRix.GameEngine.Logic.Global.GetMyTimer();
        if (now - timer > maxMs)
            Debug.Log(step + ": " + (now - timer) + " ms");
        timer = now;
    }
}
