using UnityEngine;

/// <summary>
/// Scene settings that trade looks for speed.
/// </summary>
public static class PerformanceCtrl
{
    /// <summary>
    /// Back to the settings of a normal scene: no fog, the normal frame rate.
    /// </summary>
    public static void ResetNormalSceneSettings()
    {
        RenderSettings.fog = false;
        Application.targetFrameRate = 30;
    }
}
