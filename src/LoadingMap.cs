using UnityEngine;

/// <summary>
/// Loading of maps.
/// </summary>
public static class LoadingMap
{
    /// <summary>
    /// Removes the effects that a map left in the scene (objects tagged "MapEffect").
    /// </summary>
    public static void ClearSpeicalMapEffect()
    {
        foreach (GameObject effect in GameObject.FindGameObjectsWithTag("MapEffect"))
        {
            Object.Destroy(effect);
        }
    }
}
